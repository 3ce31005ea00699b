namespace Eco.Simulation.Settings
{
    using System.ComponentModel;

    /// <summary>How the world's climate reacts to pollution.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClimateSettings
    {
        /// <summary>The depth, in blocks below the ground, at which buried tailings pollute half as much.</summary>
        public float TailingsPollutionUndergroundHalvingDistance { get; set; } = 10;

        /// <summary>Scales all pollution.</summary>
        public float PollutionMultiplier { get; set; } = 1;

        /// <summary>The ground pollution one tailing gives per tick.</summary>
        public float PollutionPerTailingPerTick { get; set; } = 0.1f;
    }
}
