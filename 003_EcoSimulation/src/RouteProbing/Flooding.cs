/*
 * Flood-fills connected walkable world blocks line by line. It starts from the walkable block for
 * the given position. Each dequeued position is grown into a run along the X axis in both
 * directions, and every cell in the run queues its unvisited Back and Forward neighbors.
 * checkVisited is the only guard against repeats, so termination depends on visit making it return
 * true for positions already handled.
 */
using Eco.Shared.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eco.Simulation.RouteProbing
{
    public static class Flooding
    {
        internal static void FloodFill(WorldPosition3i start, Func<WorldPosition3i, bool> checkVisited, Action<WorldPosition3i> visit)
        {
            // An invalid start visits nothing.
            var startPos = RouteManager.GetWalkableWorldBlock(start);
            if (!startPos.IsValid) return;

            Queue<WorldPosition3i> queue = new();
            queue.Enqueue(startPos);
            while (queue.Count > 0)
            {
                var n = queue.Dequeue();

                // A position can be queued several times before it is visited; later copies are
                // skipped here.
                if (checkVisited(n)) continue;


                var chainFirst = n;
                // The right-hand neighbor is taken before n is visited, so n belongs to the
                // leftward run and the rightward run starts one block to its right.
                var chainSecond = TryMove(checkVisited, n, Vector3i.Right);
                while (chainFirst.IsValid)
                {
                    visit(chainFirst);
                    n = TryMove(checkVisited, chainFirst, Vector3i.Back);
                    if (n.IsValid)
                        queue.Enqueue(n);
                    n = TryMove(checkVisited, chainFirst, Vector3i.Forward);
                    if (n.IsValid)
                        queue.Enqueue(n);
                    chainFirst = TryMove(checkVisited, chainFirst, Vector3i.Left);
                }
                while (chainSecond.IsValid)
                {
                    visit(chainSecond);
                    n = TryMove(checkVisited, chainSecond, Vector3i.Back);
                    if (n.IsValid)
                        queue.Enqueue(n);
                    n = TryMove(checkVisited, chainSecond, Vector3i.Forward);
                    if (n.IsValid)
                        queue.Enqueue(n);
                    chainSecond = TryMove(checkVisited, chainSecond, Vector3i.Right);
                 }
            }
        }

        /// <summary>
        /// Returns Invalid when there is no connected block in that direction or the block has
        /// already been visited.
        /// </summary>
        private static WorldPosition3i TryMove(Func<WorldPosition3i, bool> checkVisited, WorldPosition3i from, Vector3i dir)
        {
            var to = RouteManager.GetConnectedWorldBlock(from, dir);
            if (to.IsValid && checkVisited(to))
                to = WorldPosition3i.Invalid;
            return to;
        }
    }
}
