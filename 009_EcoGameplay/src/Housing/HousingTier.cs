namespace Eco.Gameplay.Housing
{
    /// <summary>How much furnishing value rooms walled with a block tier hold: full value up to the soft cap, less up to the hard cap.</summary>
    public class HousingTier
    {
        public float SoftCap { get; set; }
        public float HardCap { get; set; }
        public float DiminishingReturnPercent { get; set; }
        public float TierVal { get; set; }
    }
}
