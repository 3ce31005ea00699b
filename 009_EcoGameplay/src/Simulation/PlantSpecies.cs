namespace Eco.Simulation.Types
{
    using System;

    /// <summary>A species of plant: the block its plants stand in.</summary>
    public abstract class PlantSpecies : Species
    {
        /// <summary>The block a plant of the species occupies.</summary>
        public abstract Type BlockType { get; }
    }
}
