namespace Eco.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Math;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;

    /// <summary>The plants in the world, each in its species' block; a plant whose block is gone is gone too.</summary>
    public class PlantSim
    {
        readonly Dictionary<Vector3i, Plant> plants = new Dictionary<Vector3i, Plant>();

        /// <summary>Every living plant whose block still stands.</summary>
        public IEnumerable<Plant> All
        {
            get
            {
                lock (this.plants)
                {
                    foreach (var gone in this.plants.Values.Where(p => World.World.GetBlock(p.Position).GetType() != p.Species.BlockType).ToList()) this.plants.Remove(gone.Position);
                    return this.plants.Values.ToArray();
                }
            }
        }

        /// <summary>Places a seedling of the species at the position, replacing what stood there.</summary>
        public Plant SpawnPlant(PlantSpecies species, Vector3i position)
        {
            if (!World.World.SetBlock(species.BlockType, position)) throw new ArgumentException($"{position} lies outside the world.");
            var plant = new Plant(species, position);
            lock (this.plants) this.plants[position] = plant;
            return plant;
        }

        /// <summary>The plants within <paramref name="range"/> columns of <paramref name="center"/> that match.</summary>
        public IEnumerable<Plant> PlantsWithinRange(Vector2i center, int range, Func<Plant, bool> match = null) =>
            this.All.Where(p => Math.Abs(p.Position.x - center.x) <= range && Math.Abs(p.Position.z - center.y) <= range && (match == null || match(p)));
    }
}
