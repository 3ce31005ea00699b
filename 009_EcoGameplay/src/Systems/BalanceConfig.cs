namespace Eco.Gameplay.Systems
{
    using System;
    using Eco.Core.Plugins;

    /// <summary>The game's balance settings, in Configs/Balance.eco.</summary>
    public class BalanceConfig
    {
        static readonly Lazy<PluginConfig<BalanceConfig>> Loaded = new Lazy<PluginConfig<BalanceConfig>>(() => new PluginConfig<BalanceConfig>("Balance"));

        public static BalanceConfig Obj => Loaded.Value.Config;

        /// <summary>Scales how long food keeps: 2 keeps it twice as long, 0 spoils it at once.</summary>
        public float ShelfLifeMultiplier { get; set; } = 1;
    }
}
