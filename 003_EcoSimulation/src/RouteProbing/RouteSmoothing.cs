using Eco.Shared.Math;
using System.Numerics;
using Eco.Simulation.Agents.AI;
using Eco.Shared.Utils;
using Eco.World;
using Eco.World.Blocks;
using Eco.World.Utils;

namespace Eco.Simulation.RouteProbing
{
    /// <summary>
    /// Contains functions for smoothing the positions given by an AStarSearch
    /// </summary>
    public static class RouteSmoothing
    {
        ///<param name="search">The search whose GroundPath we want to smooth</param>
        ///<param name="startGroundPos">Start position</param>
        ///<param name="lastGroundPos">Optional final position</param>
        public static List<Vector3> LineOfSightSmoothGroundPosition(this AStarSearch search, Vector3 startGroundPos, Vector3 lastGroundPos = default)
        {
            // Ground paths are smoothed by the same routine as water paths.
            return search.LineOfSightSmoothWaterPosition(startGroundPos, lastGroundPos);
        }

        ///<param name="search">The search whose GroundPath we want to smooth</param>
        ///<param name="startGroundPos">Start position</param>
        ///<param name="lastGroundPos">Optional final position</param>
        public static List<Vector3> LineOfSightSmoothWaterPosition(this AStarSearch search, Vector3 startGroundPos, Vector3 lastGroundPos = default)
        {
            var output = new List<Vector3>();

            AStarSearch.Node currNode = null;

            var currPos = startGroundPos;
            var prevPos = currPos;
            // The output always begins with the start position and ends with the last kept point.
            output.Add(currPos);

            var points = search.GroundPath.Select(x => (Vector3)x).ToList();
            // A default (zero) lastGroundPos means no override. An override needs a non-empty
            // GroundPath and must round to a node of the search, or the lookup below throws.
            if (lastGroundPos != default) points[^1] = lastGroundPos; //Use the final position as the end of the path
            foreach (var point in points)
            {
                currNode = search.GroundNodes[point.WorldPosition3iOrInvalid()];
                var prevCost = currNode.CostSoFar; //Forces smoothing to avoid costly off-path detours like muddy water/ soaked soil tiles.
                // A corner is cut only at equal height. Every XZ cell crossed at the point's Y
                // must be a searched node costing at most 2 more than the cell before it. For
                // example, costs of 5 then 7.5 reject the shortcut.
                if (currPos.Y == point.Y && GridUtils.GridTraverse(currPos.XZ(), point.XZ(), pos =>
                 {
                     var foundCost = search.GroundNodes.TryGetValue(pos.X_Z((int)point.Y).WorldPosition3iOrInvalid(), out currNode);
                     //allow smoothing to go uphill by avoid retracing in and out of a pitfall.
                     if (!foundCost) return false;
                     if (currNode.CostSoFar - prevCost > 2f) return false;
                     prevCost = currNode.CostSoFar;
                     return true;
                 }))
                {
                    prevPos = point;
                }
                else
                {
                    // The last directly reachable point becomes the new anchor, and the check
                    // avoids adding it twice.
                    if (prevPos != output[^1]) output.Add(prevPos);
                    currPos = prevPos;
                    prevPos = point;
                }
            }
            output.Add(prevPos);
            return output;
        }
    }
}
