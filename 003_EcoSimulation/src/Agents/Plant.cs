namespace Eco.Simulation.Agents
{
    using System.Collections.Generic;
    using System.Numerics;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.Types;

    /// <summary>One plant in the world: how far it has grown and how much it will yield.</summary>
    public class Plant
    {
        double lastSeedTime = double.MinValue;
        readonly System.Random random;

        public Plant(PlantSpecies species, Vector3i position)
        {
            this.Species = species;
            this.Position = position;
            this.random = new System.Random(position.GetHashCode());
        }

        public PlantSpecies Species { get; }
        public Vector3 Position { get; }

        /// <summary>From 0 for a seedling to 1 for a fully grown plant.</summary>
        public float GrowthPercent { get; set; }

        public float YieldPercent { get; set; }

        /// <summary>The hours left to full growth at the last tick's pace.</summary>
        public double TimeTillMatureHours { get; set; }

        /// <summary>Whether something, such as a block above, keeps the plant from growing.</summary>
        public bool GrowthBlocked { get; set; }

        /// <summary>Whether a player tends the plant.</summary>
        public bool Tended { get; set; }

        public bool Dead { get; set; }
        public bool Alive => !this.Dead;

        /// <summary>A fully grown plant drops one seed on a column within the species' seed range, at most once per world-layer tick; the seeded columns.</summary>
        public IEnumerable<Vector2i> TrySeed(double time)
        {
            if (this.Dead || this.GrowthPercent < 1 || time - this.lastSeedTime < WorldLayers.WorldLayerManager.Obj.WorldLayerTickTime) yield break;
            this.lastSeedTime = time;
            var range = this.Species.SeedRange;
            var pos = this.Position.XYZi();
            yield return new Vector2i(pos.x + this.random.Next(-range, range + 1), pos.z + this.random.Next(-range, range + 1));
        }

        public override string ToString() => $"{this.Species} at {this.Position.XYZi()}";
    }
}
