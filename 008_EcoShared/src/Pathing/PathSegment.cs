namespace Eco.Shared.Pathing
{
    using System.Numerics;

    /// <summary>One step of a <see cref="Route"/>: where it ends, the facing there, and the distance and time from the route's start.</summary>
    public struct PathSegment
    {
        /// <summary>How the step is travelled.</summary>
        public enum MovementType { None, Line, DirectLine, Arc }

        public MovementType Movement { get; }
        /// <summary>Distance from the route's start to the end of this step.</summary>
        public float Distance { get; }
        /// <summary>Degrees turned on this step.</summary>
        public float TurnAngle { get; }
        public Vector3 EndDir { get; }
        /// <summary>Seconds from the route's start to the end of this step.</summary>
        public float Time { get; }
        /// <summary>Seconds of this step spent turning.</summary>
        public float TurnTime { get; }
        public Vector3 EndPos { get; }
        public Vector3 ArcCenter { get; }
        public Vector3 ArcEnterPos { get; }
        public float ArcRadius { get; }
        public WaypointFlags Flags { get; }

        /// <summary>A step along an arc (or a line when <paramref name="movement"/> says so).</summary>
        public PathSegment(MovementType movement, float distance, float turnAngle, Vector3 endDir, float time, float turnTime, Vector3 endPos, Vector3 arcCenter, Vector3 arcEnterPos, float arcRadius, WaypointFlags flags)
        {
            this.Movement = movement; this.Distance = distance; this.TurnAngle = turnAngle; this.EndDir = endDir; this.Time = time; this.TurnTime = turnTime;
            this.EndPos = endPos; this.ArcCenter = arcCenter; this.ArcEnterPos = arcEnterPos; this.ArcRadius = arcRadius; this.Flags = flags;
        }

        /// <summary>A straight step to <paramref name="endPos"/>.</summary>
        public PathSegment(float distance, float turnAngle, Vector3 endDir, float time, float turnTime, Vector3 endPos, WaypointFlags flags)
            : this(MovementType.Line, distance, turnAngle, endDir, time, turnTime, endPos, endPos, endPos, 0, flags) { }

        public override string ToString() => $"{this.Movement} to {this.EndPos} at {this.Time:0.##}s";
    }
}
