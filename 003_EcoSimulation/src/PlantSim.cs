namespace Eco.Simulation
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Math;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;

    /// <summary>The plants of the world, by block position.</summary>
    public class PlantSim
    {
        readonly ConcurrentDictionary<Vector3i, Plant> plants = new ConcurrentDictionary<Vector3i, Plant>();

        public IEnumerable<Plant> All => this.plants.Values;

        /// <summary>Makes the plants; the game sets its own kind of plant.</summary>
        public static Func<PlantSpecies, Vector3i, Plant> Create { get; set; } = (species, position) => new Plant(species, position);

        /// <summary>Puts a seedling of a species at a position, replacing any plant there.</summary>
        public Plant SpawnPlant(PlantSpecies species, Vector3i position) => this.plants[position] = Create(species, position);

        /// <summary>The plants that match, whose column is at most <paramref name="range"/> blocks from <paramref name="center"/> on each axis.</summary>
        public IEnumerable<Plant> PlantsWithinRange(Vector2i center, int range, Func<Plant, bool> match) =>
            this.plants.Values.Where(p => Math.Abs(p.Position.X - center.x) <= range && Math.Abs(p.Position.Z - center.y) <= range && match(p));

        /// <summary>The plant at a position, or null.</summary>
        public Plant GetPlant(Vector3i position) => this.plants.TryGetValue(position, out var plant) ? plant : null;

        /// <inheritdoc cref="GetPlant(Vector3i)"/>
        public Plant GetPlant(WorldPosition3i position) => this.GetPlant((Vector3i)position);

        /// <summary>The plants of a species whose column lies in an area.</summary>
        public IEnumerable<Plant> EnumerableOfArea(WorldArea area, PlantSpecies species) => this.plants.Values.Where(p => p.Species == species && area.Contains(p.Position.XYZi().XZ));
    }
}
