namespace Eco.Gameplay.Settlements
{
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Settlement settings, in Configs/Settlements.eco.</summary>
    public class SettlementConfig : Singleton<SettlementConfig>
    {
        /// <summary>The influence radius in blocks of each <see cref="SettlementType"/>, by its number.</summary>
        [LocDescription("Radius in blocks of the land a town, a city and a country hold around their centre.")]
        public float[] InfluenceRadii { get; set; } = { 20, 40, 80 };
    }
}
