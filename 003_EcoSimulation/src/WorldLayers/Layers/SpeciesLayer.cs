namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.Linq;
    using Eco.Simulation.Types;

    /// <summary>The population of one species over the world, with counts of what changed it.</summary>
    public class SpeciesLayer : WorldLayer
    {
        public Species Species { get; set; }

        public override Type SettingsType => typeof(SpeciesLayerSettings);

        /// <summary>The organisms on the whole world: each cell's population density times its area.</summary>
        public float ActualResolutionAdjustedTotal => this.Map.ToArray().Sum() * this.CellArea;

        public int AddedOrganismsToWorld { get; set; }
        public int RemovedFromWorld { get; set; }
        public int NoRoomForPlants { get; set; }
        public int InvasiveSpeciesKilled { get; set; }
        public int HarvestedByPlayers { get; set; }
    }
}
