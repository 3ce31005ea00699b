namespace Eco.Simulation.Types
{
    using Eco.Shared.Math;
    using Eco.Shared.Pathing;
    using Eco.Simulation.RouteProbing;
    using BlockWorld = Eco.World.World;

    /// <summary>A kind of animal: how it moves, whether it hunts, and how many the simulation spawns at world start.</summary>
    public class AnimalSpecies : Species
    {
        public string DisplayName => this.Name;

        public float Health { get; set; } = 1;

        /// <summary>Whether the species hunts other animals, which then flee from it.</summary>
        public bool IsPredator { get; set; }

        public bool Flying { get; set; }
        public bool Swimming { get; set; }
        public bool CanSwimNearCoast { get; set; }

        /// <summary>How many blocks the species climbs in one step.</summary>
        public int ClimbHeight { get; set; } = 1;

        /// <summary>Distance, in blocks, from the animal's position to its head.</summary>
        public float HeadDistance { get; set; } = 0.5f;

        /// <summary>How far a predator is feared: the square of the predator's detection range is scaled by this.</summary>
        public float FearFactor { get; set; } = 1;

        /// <summary>Distance, in blocks, at which a predator notices prey.</summary>
        public float DetectionRange { get; set; } = 10;

        /// <summary>Speeds in blocks per second.</summary>
        public float WanderingSpeed { get; set; } = 1.5f;
        public float Speed { get; set; } = 2f;
        public float RunningSpeed { get; set; } = 5f;

        /// <summary>How many animals of the species the simulation spawns when the world starts.</summary>
        public int InitialPopulation { get; set; }

        /// <summary>Speeds for one route: wandering or running.</summary>
        public TraversalData GetTraversalData(bool wander) => new TraversalData
        {
            Speed = wander ? this.WanderingSpeed : this.RunningSpeed,
            RunningSpeed = this.RunningSpeed,
            WanderingSpeed = this.WanderingSpeed,
            RotationSpeed = 180,
            IsWander = wander,
        };

        /// <summary>Whether an animal of the species may be placed with its feet at <paramref name="pathPos"/>: on walkable ground, in water only for swimmers.</summary>
        public bool IsValidSpawnPathPos(WorldPosition3i pathPos) =>
            RouteManager.Obj.Grid != null && RouteManager.IsInWalkableRegionPathPos(pathPos) && (this.Swimming || this.Flying || !BlockWorld.IsUnderwater(pathPos));
    }
}
