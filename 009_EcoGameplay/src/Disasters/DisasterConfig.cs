/*
 * Holds the two meteor settings that DisasterPlugin loads; by default no meteor comes, and one
 * that is switched on hits thirty days in.
 */
namespace Eco.Gameplay.Disasters
{
    using Eco.Shared.Localization;

    /// <summary>Disaster settings, in Configs/Disasters.eco.</summary>
    public class DisasterConfig
    {
        [LocDescription("Whether a meteor heads for the world and must be stopped before it hits.")]
        public bool CreateMeteor { get; set; } = false;

        [LocDescription("Days from the world's start until the meteor hits.")]
        public float DaysUntilMeteor { get; set; } = 30;
    }
}
