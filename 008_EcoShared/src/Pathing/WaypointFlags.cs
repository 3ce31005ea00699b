namespace Eco.Shared.Pathing
{
    using System;

    /// <summary>How a creature moves on reaching a waypoint.</summary>
    [Flags]
    public enum WaypointFlags
    {
        None = 0,
        Jump = 1,
        Swimming = 2,
    }
}
