namespace Eco.Core.Plugins
{
    using Eco.Core.Serialization;

    /// <summary>The saved data of a <see cref="SimplePlugin{T}"/>, which also speaks for the plugin.</summary>
    public interface ISimplePluginData
    {
        IPersistent StorageHandle { get; set; }

        /// <summary>Called once the server has loaded the world, when the data came from the save.</summary>
        void OnLoaded();

        /// <summary>Called when the data is made new because the save has none.</summary>
        void OnCreate();

        string GetDisplayText();
        string GetStatus();
        string GetCategory();
    }
}
