namespace Eco.Simulation.Agents
{
    using Eco.Shared.Math;
    using Eco.Simulation.Types;

    /// <summary>One plant in the world, standing in its species' block.</summary>
    public class Plant
    {
        public Plant(PlantSpecies species, Vector3i position)
        {
            this.Species  = species;
            this.Position = position;
        }

        public PlantSpecies Species { get; }
        public Vector3i Position { get; }
        /// <summary>How grown the plant is, from 0 (seed) to 1 (mature).</summary>
        public float GrowthPercent { get; set; }
        /// <summary>Whether someone takes care of the plant.</summary>
        public bool Tended { get; set; }
        public bool Dead { get; set; }

        public override string ToString() => $"{this.Species} at {this.Position}";
    }
}
