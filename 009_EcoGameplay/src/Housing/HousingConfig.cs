/*
 * Housing settings that HousingManager reads when it starts. There are five default wall tiers,
 * each with a hard cap twice its soft cap and a diminishing return of 0.5, and a per-resident
 * occupancy penalty with an upper limit.
 */
namespace Eco.Gameplay.Housing
{
    using System.Collections.Generic;
    using Eco.Shared.Localization;

    /// <summary>Housing settings, in Configs/Housing.eco.</summary>
    public class HousingConfig
    {
        /// <summary>The caps of each wall block tier, from tier 0 up.</summary>
        public List<HousingTier> Tiers { get; set; } = new List<HousingTier>
        {
            new HousingTier { SoftCap = 1,  HardCap = 2,  DiminishingReturnPercent = 0.5f },
            new HousingTier { SoftCap = 5,  HardCap = 10, DiminishingReturnPercent = 0.5f },
            new HousingTier { SoftCap = 10, HardCap = 20, DiminishingReturnPercent = 0.5f },
            new HousingTier { SoftCap = 15, HardCap = 30, DiminishingReturnPercent = 0.5f },
            new HousingTier { SoftCap = 20, HardCap = 40, DiminishingReturnPercent = 0.5f },
        };

        /// <summary>
        /// HousingManager clamps (residents - 1) times this share to between 0 and the maximum;
        /// with the defaults, three residents cost 0.2 and six or more cost 0.5.
        /// </summary>
        [LocDescription("Share of the housing value lost for each resident beyond the first.")]
        public float OccupancyPenaltyPerResident { get; set; } = 0.1f;

        [LocDescription("The largest share of the housing value residents can cost.")]
        public float MaxOccupancyPenalty { get; set; } = 0.5f;
    }
}
