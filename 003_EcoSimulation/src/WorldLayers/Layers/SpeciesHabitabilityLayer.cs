namespace Eco.Simulation.WorldLayers.Layers
{
    using Eco.Simulation.Types;

    /// <summary>How well one species can live at each place of the world.</summary>
    public class SpeciesHabitabilityLayer
    {
        public Species Species { get; set; }
    }
}
