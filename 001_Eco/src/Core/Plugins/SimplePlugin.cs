namespace Eco.Core.Plugins
{
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;

    /// <summary>
    /// A plugin whose state is one saved object of type <typeparamref name="T"/>, stored under the plugin's name:
    /// loaded (or made) when the plugin is created, told when the world is loaded, and shown through its status and, on the
    /// plugin's page in the server window, its display text.
    /// </summary>
    public abstract class SimplePlugin<T> : IServerPlugin, IInitializablePlugin, IGUIPlugin, IHasDisplayTabs, IDisplayTab where T : class, ISimplePluginData, new()
    {
        readonly bool loaded;

        /// <summary>The plugin's saved state.</summary>
        public T Data { get; }

        protected SimplePlugin(string name)
        {
            this.loaded = StorageManager.Exists(name);
            this.Data = StorageManager.LoadOrCreate<T>(name);
            if (!this.loaded) this.Data.OnCreate();
        }

        /// <summary>Hands loaded data the world, which plugins of lower priority have loaded by now.</summary>
        public virtual void Initialize(TimedTask timer)
        {
            if (this.loaded) this.Data.OnLoaded();
        }

        public string GetStatus() => this.Data.GetStatus();
        public string GetCategory() => this.Data.GetCategory();
        public string GetDisplayText() => this.Data.GetDisplayText();
        public override string ToString() => this.Data.ToString();
    }
}
