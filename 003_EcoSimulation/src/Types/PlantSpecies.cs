namespace Eco.Simulation.Types
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A kind of plant and the world layers it lives in.</summary>
    public class PlantSpecies : Species
    {
        public PlantSpecies() => this.ResourceConstraintsByLayer = new Lazy<Dictionary<string, ResourceConstraint>>(() => this.ResourceConstraints.ToDictionary(c => c.LayerName));

        public string DisplayName => this.Name;

        /// <summary>The layer of growth per block area and tick: a cell of 0.1 grows its juvenile plants by a tenth of their life per block.</summary>
        public string GrowthLayer { get; set; }

        /// <summary>The layer of how much of a tick's growth becomes yield.</summary>
        public string YieldLayer { get; set; }

        /// <summary>The layer of the species' population density.</summary>
        public string PopulationLayer { get; set; }

        /// <summary>The layer the species' seeds of the last tick fall into.</summary>
        public string SeedsLayer { get; set; }

        /// <summary>The width and depth, in blocks, of one cell of the species' layers.</summary>
        public int VoxelsPerEntry { get; set; } = 1;

        /// <summary>How far, in blocks, a mature plant drops its seeds.</summary>
        public int SeedRange { get; set; } = 2;

        /// <summary>How much harder it is to walk through a young plant of this kind than over bare ground (1 = no harder).</summary>
        public float MoveThroughCost { get; set; } = 1;

        /// <summary>The nutrients the species takes from the ground.</summary>
        public List<ResourceConstraint> ResourceConstraints { get; set; } = new List<ResourceConstraint>();

        /// <summary>The space each plant of the species takes.</summary>
        public List<CapacityConstraint> CapacityConstraints { get; set; } = new List<CapacityConstraint>();

        /// <summary><see cref="ResourceConstraints"/> by layer name.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Lazy<Dictionary<string, ResourceConstraint>> ResourceConstraintsByLayer { get; }

        /// <summary>A nutrient layer and the most of it a fully grown plant holds.</summary>
        public class ResourceConstraint
        {
            public string LayerName { get; set; }
            public float MaxResourceContent { get; set; }
        }

        /// <summary>A space layer and how much of it each plant takes.</summary>
        public class CapacityConstraint
        {
            public string ConsumedCapacityLayerName { get; set; }
            public float ConsumedCapacityPerPop { get; set; }
        }
    }
}
