namespace Eco.Simulation
{
    using System.ComponentModel;

    /// <summary>The world's climate: the sea level and the pollution it has taken in.</summary>
    public class ClimateState
    {
        [Description("The height, in blocks, of the sea's surface.")]
        public float SeaLevel { get; set; }

        [Description("The pollution, in ppm, in the air.")]
        public float AirPollution { get; set; }

        public ClimateState Clone() => (ClimateState)this.MemberwiseClone();
    }
}
