/*
 * Loads DisasterConfig under the name "Disasters" and hands it out through the static Settings.
 * Settings falls back to fresh defaults while no instance exists, and the server status tells
 * whether a meteor is set.
 */
namespace Eco.Gameplay.Disasters
{
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Holds the disaster settings.</summary>
    public class DisasterPlugin : Singleton<DisasterPlugin>, IServerPlugin
    {
        /// <summary>
        /// Belongs to the plugin instance, so static code can reach it only through Obj.
        /// </summary>
        readonly PluginConfig<DisasterConfig> config = new PluginConfig<DisasterConfig>("Disasters");

        /// <summary>The settings; the defaults while no plugin was started.</summary>
        public static DisasterConfig Settings => Obj?.config.Config ?? new DisasterConfig();

        public string GetStatus() => Settings.CreateMeteor ? Localizer.DoStr("Meteor on its way") : Localizer.DoStr("No meteor");
        public string GetCategory() => Localizer.DoStr("World");
    }
}
