namespace Eco.Core.Plugins.Interfaces
{
    using Eco.Core.Utils;

    /// <summary>A plugin whose settings are kept in a config file (see <see cref="ConfigurablePluginExtensions"/> for saving and loading).</summary>
    public interface IConfigurablePlugin
    {
        /// <summary>The plugin's settings file.</summary>
        IPluginConfig PluginConfig { get; }

        /// <summary>Fired with the changed object and the property name when a setting changes.</summary>
        ThreadSafeAction<object, string> ParamChanged { get; set; }
    }
}
