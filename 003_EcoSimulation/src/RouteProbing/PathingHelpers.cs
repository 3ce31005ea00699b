using Eco.Shared.Math;

namespace Eco.Simulation.RouteProbing
{
    /// <summary>
    /// A value type: assigning or passing it copies Pos and Cost, so changes to a copy leave the
    /// original untouched; a default instance has Cost 0.
    /// </summary>
    public struct NeighborInfo
    {
        // Define a 'Pos' field of type 'WorldPosition3i' to represent the position.
        public WorldPosition3i Pos;

        // Define a 'Cost' field of type 'float' to represent the cost associated with the neighbor.
        public float Cost;
    }

    /// <summary>
    /// Represents the status that search completed with.
    /// </summary>
    public enum SearchStatus
    {
        /// <summary>
        /// Pathing Engine encountered an error, this typically means a bug in the code
        /// </summary>
        Error,

        /// <summary>
        /// Pathing Engine exhausted the search space without finding a path
        /// </summary>
        Unpathable,

        /// <summary>
        /// Pathing Engine found a path between start & goal
        /// </summary>
        PathFound,

        /// <summary>
        /// Pathing Engine can't expand the search space
        /// </summary>
        QueueFullExit,

        /// <summary>
        /// Pathing Engine reached the maximum number of expanded nodes on all invokations of the search
        /// </summary>
        MaxNodesExit,

        /// <summary>
        /// The pathing search was ended by external code
        /// </summary>
        CustomExit
    }
}
