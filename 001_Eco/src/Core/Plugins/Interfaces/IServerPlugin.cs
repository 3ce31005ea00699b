namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A part of the server that the <see cref="PluginManager"/> finds, creates and runs.</summary>
    public interface IServerPlugin
    {
        /// <summary>A short text on what the plugin is doing now.</summary>
        string GetStatus();

        /// <summary>The group the plugin is shown under.</summary>
        string GetCategory();
    }
}
