namespace Eco.Shared.Pathing
{
    /// <summary>The speeds with which a creature follows a route.</summary>
    public class TraversalData
    {
        /// <summary>Blocks per second on this route.</summary>
        public float Speed { get; set; }
        /// <summary>Blocks per second when running.</summary>
        public float RunningSpeed { get; set; }
        /// <summary>Blocks per second when wandering.</summary>
        public float WanderingSpeed { get; set; }
        /// <summary>Degrees per second when turning.</summary>
        public float RotationSpeed { get; set; }
        /// <summary>Whether the creature wanders rather than runs.</summary>
        public bool IsWander { get; set; }
    }
}
