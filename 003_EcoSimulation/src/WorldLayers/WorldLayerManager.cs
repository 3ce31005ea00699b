namespace Eco.Simulation.WorldLayers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Eco.Core.Utils;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.Settings;
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers.LayerInteractions;
    using Eco.Simulation.WorldLayers.Layers;
    using Eco.Simulation.WorldLayers.Pullers;
    using Eco.Simulation.WorldLayers.Pushers;

    /// <summary>
    /// Makes the world layers from <see cref="EcoDef"/>'s settings and ticks them. A tick first runs each layer's own tick,
    /// then rebuilds every layer that pullers or interactions write: each of its cells becomes the sum of what they give for
    /// the cell. Then the pushers act on the world, and last the layers that tick after the others (such as sums) tick.
    /// </summary>
    public class WorldLayerManager : Singleton<WorldLayerManager>
    {
        readonly Dictionary<string, WorldLayer> layers = new Dictionary<string, WorldLayer>();
        readonly List<IWorldLayerPuller> pullers = new List<IWorldLayerPuller>();
        readonly List<IWorldLayerPusher> pushers = new List<IWorldLayerPusher>();
        readonly List<IWorldLayerInteraction> interactions = new List<IWorldLayerInteraction>();
        readonly object sync = new object();

        public ClimateSim ClimateSim { get; } = new ClimateSim();

        public IEnumerable<WorldLayerSettings> Settings => EcoDef.Obj.WorldLayers;

        /// <summary>The layer settings by the class of layer they make.</summary>
        public Dictionary<Type, List<WorldLayerSettings>> TypeToSettings { get; private set; } = new Dictionary<Type, List<WorldLayerSettings>>();

        public TailingsCache TailingsCache { get; private set; }
        public DebrisCache DebrisCache { get; private set; }

        public IEnumerable<WorldLayer> Layers => this.layers.Values;
        public IEnumerable<IWorldLayerPuller> Pullers => this.pullers;
        public IEnumerable<IWorldLayerPusher> Pushers => this.pushers;
        public IEnumerable<IWorldLayerInteraction> Interactions => this.interactions;

        /// <summary>Called once the layers are made.</summary>
        public ThreadSafeAction OnInited { get; } = new ThreadSafeAction();

        /// <summary>Called after every tick.</summary>
        public ThreadSafeAction OnTicked { get; } = new ThreadSafeAction();

        public int Ticks { get; private set; }

        /// <summary>The world time, in seconds, of one tick.</summary>
        public float WorldLayerTickTime => EcoDef.Obj.WorldLayerTickTime;

        /// <summary>The layer of a name, or null.</summary>
        public WorldLayer GetLayer(string name) => name != null && this.layers.TryGetValue(name, out var layer) ? layer : null;

        /// <summary>Makes the layers for a world of <paramref name="worldSize"/>, taking their values from <paramref name="saved"/> where it holds them, and the rules between them.</summary>
        public void Initialize(Vector3i worldSize, WorldLayerData saved)
        {
            lock (this.sync)
            {
                this.layers.Clear();
                var loaded = new HashSet<WorldLayer>();
                foreach (var settings in this.Settings)
                {
                    var layer = (WorldLayer)Activator.CreateInstance(settings.LayerType);
                    layer.Initialize(settings, worldSize);
                    if (saved != null && saved.Maps.TryGetValue(settings.Name, out var values) && values.Length == layer.Width * layer.Height)
                    {
                        layer.Map = layer.Map.Transform((pos, _) => values[pos.y * layer.Width + pos.x]);
                        loaded.Add(layer);
                    }
                    this.layers[settings.Name] = layer;
                }
                this.Ticks = saved?.Ticks ?? 0;
                this.TypeToSettings = this.Settings.GroupBy(s => s.LayerType).ToDictionary(g => g.Key, g => g.ToList());
                foreach (var species in EcoSim.AllSpecies.OfType<PlantSpecies>())
                    if (this.GetLayer(species.PopulationLayer) is SpeciesLayer speciesLayer) speciesLayer.Species = species;

                this.TailingsCache = new TailingsCache(null);
                this.TailingsCache.Initialize(worldSize);
                this.DebrisCache = new DebrisCache(null);
                this.DebrisCache.Initialize(worldSize);

                this.BuildRelationships();
                foreach (var layer in this.layers.Values) layer.PostLoad();
                foreach (var layer in this.layers.Values.Where(l => !loaded.Contains(l))) layer.Init();
            }
            this.OnInited.Invoke();
        }

        /// <summary>The pullers, pushers and interactions of this part whose layers exist, and those of <see cref="EcoDef.Interactions"/>.</summary>
        void BuildRelationships()
        {
            this.pullers.Clear();
            this.pushers.Clear();
            this.interactions.Clear();
            if (this.GetLayer(LayerNames.ConstructedSpace) != null) this.pullers.Add(new PullConstructed(LayerNames.ConstructedSpace));
            if (this.GetLayer(LayerNames.GroundPollutionSpread) != null) this.pullers.Add(new TailingsPollutionPuller());
            foreach (var species in EcoSim.AllSpecies.OfType<PlantSpecies>())
            {
                this.pushers.Add(new PlantGrower(species));
                this.interactions.AddRange(species.ResourceConstraints.Select(c => new PlantNutrientConsumption(c.LayerName, species)));
                this.interactions.AddRange(species.CapacityConstraints.Select(c => new PlantPopulationConsumedCapacityInteraction(species, c)));
            }
            this.interactions.AddRange(EcoDef.Obj.Interactions);

            // A rule naming a layer that does not exist is left out.
            this.pushers.RemoveAll(p => p.Dependencies.Any(d => d == null));
            this.interactions.RemoveAll(i => i.OutputLayer == null || i.Dependencies.Any(d => d == null));
        }

        /// <summary>Advances the layers by one tick.</summary>
        public void Tick()
        {
            lock (this.sync)
            {
                this.TailingsCache.DoCacheUpdate(CancellationToken.None);
                this.DebrisCache.Flush();
                foreach (var layer in this.layers.Values.Where(l => !l.PostTick)) layer.Tick();

                var rebuilt = new Dictionary<WorldLayer, Array2D<float>>();
                Array2D<float> Rebuilt(WorldLayer layer) => rebuilt.TryGetValue(layer, out var map) ? map : rebuilt[layer] = new Array2D<float>(layer.Size);
                if (EcoDef.Obj.PullFromWorld)
                    foreach (var puller in this.pullers.Where(p => p.OutputLayer is { PushPullActive: true }))
                    {
                        var map = Rebuilt(puller.OutputLayer);
                        foreach (var pos in map.Size.XYIter()) map[pos] += puller.ApplyDestructive(puller.OutputLayer.CellWorldArea(pos));
                    }
                foreach (var interaction in this.interactions)
                {
                    var map = Rebuilt(interaction.OutputLayer);
                    foreach (var pos in map.Size.XYIter())
                    {
                        var context = new LayerInteractionContext(interaction, interaction.OutputLayer.CellWorldArea(pos));
                        map[pos] += interaction.Apply(context.CurrentValue, context.DependencyValues, context.Neighborhood);
                    }
                }
                foreach (var entry in rebuilt)
                {
                    entry.Key.Map = entry.Value;
                    entry.Key.Modify();
                }

                if (EcoDef.Obj.PushToWorld)
                    foreach (var pusher in this.pushers)
                    {
                        var first = pusher.Dependencies[0];
                        foreach (var pos in first.Size.XYIter())
                        {
                            var area = first.CellWorldArea(pos);
                            var context = new PusherContext(pusher, area);
                            pusher.Apply(area, context.DependencyValues, context.Neighborhood, pusher.Dependencies.Length);
                        }
                    }

                foreach (var layer in this.layers.Values.Where(l => l.PostTick)) layer.Tick();
                this.Ticks++;
            }
            this.OnTicked.Invoke();
        }

        /// <summary>The layers' values for the save.</summary>
        public void SaveTo(WorldLayerData data)
        {
            lock (this.sync)
            {
                data.Ticks = this.Ticks;
                foreach (var layer in this.layers.Values)
                {
                    data.Maps[layer.Name] = layer.Map.ToArray();
                    layer.Saved();
                }
            }
        }
    }
}
