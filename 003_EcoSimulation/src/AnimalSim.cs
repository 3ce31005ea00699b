namespace Eco.Simulation
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Shared.Utils;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Agents.AI;
    using Eco.Simulation.ExternalInputs;
    using Eco.Simulation.RouteProbing;
    using Eco.Simulation.Tracking;
    using Eco.Simulation.Types;
    using BlockWorld = Eco.World.World;

    /// <summary>
    /// The animals of the world. Once the walkable-ground cache is fully built it spawns each species' initial population; each
    /// tick it moves the animals along their routes, ticks those whose time has come, and then the trackers.
    /// </summary>
    public class AnimalSim
    {
        readonly ConcurrentDictionary<Animal, byte> animals = new ConcurrentDictionary<Animal, byte>();

        public IEnumerable<Animal> All => this.animals.Keys;

        /// <summary>Whether the initial populations have been spawned.</summary>
        public bool Populated { get; private set; }

        public AnimalPerfStats PerfStats { get; } = new AnimalPerfStats();

        /// <summary>Puts a new animal of <paramref name="species"/> with its feet at <paramref name="pathPos"/>, run by <paramref name="brain"/> (the species' usual brain when null).</summary>
        public Animal SpawnAnimal(AnimalSpecies species, Vector3 pathPos, Brain brain)
        {
            var animal = new Animal(species, pathPos, brain);
            this.animals.TryAdd(animal, 0);
            NetObjectManager.Default.Add(animal);
            if (species.IsPredator) PredatorTracker.AddPredator(animal);
            return animal;
        }

        public void Remove(Animal animal) => this.animals.TryRemove(animal, out _);

        public void Tick()
        {
            // Waits for a full build of the cache (a quick one is thrown away on the next update), and holds the cache meanwhile.
            if (!this.Populated && RouteManager.NeedToUpdateBlocks && RouteManager.Obj.Grid?.Count > 0 && RouteManager.Obj.RegionCount?.Count > 0 && !RouteManager.CurrentlyFlooding)
                RouteManager.Obj.Modify(_ => this.Populate());
            foreach (var animal in this.animals.Keys)
            {
                if (animal.Dead) animal.Destroy();
                else animal.UpdateMovement();
            }
            // Animals whose tick is due think in the order it fell due.
            foreach (ITickable animal in this.animals.Keys.Where(a => a.IsReady()).OrderBy(a => a))
            {
                animal.Tick();
                this.PerfStats.Tick();
            }
            MovementTracker.Obj.Tick();
            PredatorTracker.Obj.Tick();
            BehaviorDebug.SimulationTickDone();
        }

        /// <summary>Spawns each species' <see cref="AnimalSpecies.InitialPopulation"/> on random walkable columns.</summary>
        void Populate()
        {
            this.Populated = true;
            var size = BlockWorld.VoxelSize;
            foreach (var species in EcoSim.AllSpecies.OfType<AnimalSpecies>())
            {
                var spawned = 0;
                for (var tries = 0; spawned < species.InitialPopulation && tries < species.InitialPopulation * 20; tries++)
                {
                    var x = RandomUtil.Range(0, size.x);
                    var z = RandomUtil.Range(0, size.z);
                    var pathPos = RouteManager.NearestWalkablePathPosAbove(WorldPosition3i.FromWrapped(x, BlockWorld.MaxYCache[x, z], z), 2);
                    if (!pathPos.IsValid || !species.IsValidSpawnPathPos(pathPos)) continue;
                    this.SpawnAnimal(species, pathPos, null);
                    spawned++;
                }
                Log.WriteLine(Localizer.Do($"Spawned {spawned} {species.DisplayName}"));
            }
        }
    }
}
