namespace Eco.Shared.Pathing
{
    using System.Numerics;

    /// <summary>The steps a creature takes from its position to a goal, with their timing. The default route is not valid.</summary>
    public struct Route
    {
        public TraversalData Traversal { get; }
        /// <summary>The facing at the start.</summary>
        public Vector3 Facing { get; }
        /// <summary>The steps, the first one being the start.</summary>
        public PathSegment[] Segments { get; }
        public bool Smooth { get; }

        public Route(TraversalData traversal, Vector3 facing, PathSegment[] segments, bool smooth)
        {
            this.Traversal = traversal; this.Facing = facing; this.Segments = segments; this.Smooth = smooth;
        }

        /// <summary>Whether the route leads anywhere: it has a start and at least one more step.</summary>
        public bool IsValid => this.Segments != null && this.Segments.Length > 1;

        /// <summary>Seconds the whole route takes.</summary>
        public float TravelTime() => this.Segments == null || this.Segments.Length == 0 ? 0 : this.Segments[this.Segments.Length - 1].Time;
    }
}
