namespace Eco.Gameplay.Economy
{
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Holds the economy settings, from Configs/Economy.eco.</summary>
    public class EconomyManager : Singleton<EconomyManager>, IServerPlugin
    {
        readonly PluginConfig<EconomyConfig> config = new PluginConfig<EconomyConfig>("Economy");

        /// <summary>The settings; the defaults while no manager was started.</summary>
        public static EconomyConfig Config => Obj?.config.Config ?? new EconomyConfig();

        public string GetStatus() => Config.RentEnabled ? Localizer.DoStr("Renting enabled") : Localizer.DoStr("Renting disabled");
        public string GetCategory() => Localizer.DoStr("Economy");
    }
}
