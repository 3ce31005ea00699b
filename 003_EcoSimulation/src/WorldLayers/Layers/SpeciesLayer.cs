namespace Eco.Simulation.WorldLayers.Layers
{
    using Eco.Simulation.Types;

    /// <summary>The population of one species over the world.</summary>
    public class SpeciesLayer
    {
        public Species Species { get; set; }
    }
}
