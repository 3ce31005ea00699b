namespace Eco.Mods.TechTree
{
    using System;
    using Eco.Simulation.Types;

    /// <summary>The birch: a tree that grows in <see cref="BirchBlock"/>s.</summary>
    public class BirchSpecies : PlantSpecies
    {
        public BirchSpecies() => this.Name = "Birch";

        public override Type BlockType => typeof(BirchBlock);
    }
}
