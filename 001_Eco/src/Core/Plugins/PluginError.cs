/*
 * Reports a plugin that failed to start, keeping the plugin and its localized text; PluginManager
 * throws it while creating or initializing plugins.
 */
namespace Eco.Core.Plugins
{
    using System;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;

    /// <summary>A plugin failed to start.</summary>
    public class PluginError : Exception
    {
        /// <summary>
        /// Null when the plugin's class could not be created.
        /// </summary>
        public IServerPlugin Plugin { get; }
        public LocString LocalizedMessage { get; }

        public PluginError(IServerPlugin plugin, LocString message, Exception inner = null) : base(message, inner)
        {
            this.Plugin = plugin;
            this.LocalizedMessage = message;
        }
    }
}
