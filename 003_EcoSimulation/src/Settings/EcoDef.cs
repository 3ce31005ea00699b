/*
 * Holds the ecosystem definition as a singleton with its defaults: the switches and tick time for
 * the world layers, the climate settings, the layer settings, extra layer interactions and the
 * species. WorldLayerManager reads it. Initialize makes one layer per entry of WorldLayers, and
 * BuildRelationships appends Interactions after the rules built for plants. Each Tick reads
 * PushToWorld and PullFromWorld again, so a change to either switch takes effect from the next
 * tick.
 */
namespace Eco.Simulation.Settings
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Eco.Shared.Utils;
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers;
    using Eco.Simulation.WorldLayers.Layers;

    /// <summary>The ecosystem's definition: its species, world layers and the interactions between them. Saved as Storage/EcoDef.json.</summary>
    public class EcoDef : Singleton<EcoDef>
    {
        public const string StorageKey = "EcoDef";

        /// <summary>
        /// When false, Tick skips every pusher, but interactions still rebuild their layers.
        /// </summary>
        [Category("World Layers"), Description("Whether the world layers' rules act on the world, such as growing plants.")]
        public bool PushToWorld { get; set; } = true;

        /// <summary>
        /// When false, no puller runs, so a layer that only pullers write is not rebuilt and keeps
        /// its last values.
        /// </summary>
        [Category("World Layers"), Description("Whether the world layers read the world, such as the space taken by constructions.")]
        public bool PullFromWorld { get; set; } = true;

        [Category("World Layers"), Description("The world time, in seconds, of one world-layer tick; the layers tick this often.")]
        public float WorldLayerTickTime { get; set; } = 600;

        [Category("World Layers")]
        public ClimateSettings ClimateSettings { get; set; } = new ClimateSettings();

        /// <summary>
        /// Initialize keys layers by Name, so when two entries share a name the later one wins.
        /// Saved values are used only when their count equals the layer's cell count, so changing
        /// VoxelsPerEntry drops a layer's saved values and the layer is initialized anew.
        /// </summary>
        [Category("World Layers"), Description("The layers laid over the world.")]
        public IList<WorldLayerSettings> WorldLayers { get; set; } = DefaultLayers();

        /// <summary>
        /// An interaction whose output layer or any dependency layer does not exist is dropped when
        /// the relationships are built.
        /// </summary>
        [Category("World Layers"), Description("Further rules by which layers act on each other.")]
        public IList<IWorldLayerInteraction> Interactions { get; set; } = new List<IWorldLayerInteraction>();

        [Category("Ecosystem"), Description("Whether animals that no player observes skip ticks.")]
        public bool AnimalBehaviorLodding { get; set; } = true;

        /// <summary>
        /// By FearFactor's rule, the Fox's detection range of 12 and the Hare's factor of 1.5 give
        /// 12 × 12 × 1.5 = 216.
        /// </summary>
        [Category("Ecosystem")]
        public IList<Species> Species { get; set; } = new List<Species>
        {
            new AnimalSpecies { Name = "Hare", Health = 1, FearFactor = 1.5f, WanderingSpeed = 1.5f, RunningSpeed = 6, InitialPopulation = 20 },
            new AnimalSpecies { Name = "Fox", Health = 2, IsPredator = true, DetectionRange = 12, WanderingSpeed = 1.5f, RunningSpeed = 5, InitialPopulation = 4 },
            new PlantSpecies { Name = "Birch", GrowthLayer = "BirchGrowth", YieldLayer = "BirchYield", PopulationLayer = "Birch", SeedsLayer = "BirchSeeds" },
        };

        static List<WorldLayerSettings> DefaultLayers() => new List<WorldLayerSettings>
        {
            new WorldLayerSettings { Name = LayerNames.SaltWater, MinColor = Color.White, MaxColor = Color.LightBlue },
            new TemperatureLayerSettings { VoxelsPerEntry = 4 },
            new WorldLayerSettings { Name = LayerNames.ConstructedSpace, Category = WorldLayerCategory.World, ValueType = WorldLayerValueType.FractionOrConcentration, VoxelsPerEntry = 2, MaxColor = Color.Brown },
            new WorldLayerSettings { Name = LayerNames.GroundPollutionSpread, Category = WorldLayerCategory.Pollution, VoxelsPerEntry = 2, MaxColor = Color.Brown },
            new WorldLayerSettings { Name = "BirchGrowth" },
            new WorldLayerSettings { Name = "BirchYield" },
            new WorldLayerSettings { Name = "BirchSeeds" },
            new PlantLayerSettings { Name = "Birch" },
        };
    }
}
