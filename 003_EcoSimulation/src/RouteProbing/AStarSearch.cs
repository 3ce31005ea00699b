/*
 * Finds grid paths between world positions with A*, using a priority queue ordered by cost so far
 * plus straight-line distance to the goal. GroundNodes holds every discovered node with its
 * cheapest known predecessor, and a backward walk over those CameFrom links fills GroundPath from
 * start to goal. Each public constructor runs the search at once and stores the outcome in Status,
 * so results are read after construction. The base search can add turn and height-change penalties
 * when RotationBasedPath is on. The custom subclass instead takes a caller heuristic and an exit
 * predicate checked on each dequeued node.
 */
using System;
using System.Collections.Generic;
using Priority_Queue;
using Eco.Shared.Core;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.World.Blocks;
using Eco.World;
using Vector3 = System.Numerics.Vector3;

namespace Eco.Simulation.RouteProbing
{
   
    public class AStarSearch
    {
        public SearchStatus Status;
        public WorldPosition3i StartPosition;

        /// <summary>
        /// This is added to maxQueue for the queue capacity. The size check runs before a node is
        /// expanded, so this leaves room for one node's neighbors to be pushed past maxQueue.
        /// </summary>
        public const int MaxNeighbors = 12;

        public static float Heuristic(WorldPosition3i a, WorldPosition3i b)
        {
            return WorldPosition3i.Distance(a, b);
        }

        /// <summary>
        /// Every position reached so far, with exactly one Node object per position. A Node is
        /// updated in place when a cheaper route to it is found.
        /// </summary>
        public Dictionary<WorldPosition3i, Node> GroundNodes = new Dictionary<WorldPosition3i, Node>();
        public List<WorldPosition3i> GroundPath = new List<WorldPosition3i>();

        protected AStarSearch() { }
        public AStarSearch(Vector3 facing, WorldPosition3i start, WorldPosition3i goal, int maxQueue = 1000, int maxSteps = 40, RouteProperties routeProps = null, bool verifyGround = true)
        {
            // A null routeProps counts as rotation-based here, so it selects the neighbor source
            // with jumps; only an explicit false selects plain neighbors.
            var search = routeProps?.RotationBasedPath != false ? RouteCacheData.NeighborsWithJumps : (Func<WorldPosition3i, NeighborInfo[]>)RouteCacheData.Neighbors;
           
            Status = Search(search, facing, start, goal, routeProps, maxQueue, maxSteps, verifyGround);
        }

        public AStarSearch(Func<WorldPosition3i, NeighborInfo[]> neighbors, Vector3 facing, WorldPosition3i startGroundPos, WorldPosition3i goal, int maxQueue = 1000, int maxSteps = 40, RouteProperties routeProps = null, bool verifyGround = true)
        {
            Status = Search(neighbors, facing, startGroundPos, goal, routeProps, maxQueue, maxSteps, verifyGround);
        }

        /// <summary>
        /// The search record for one position. CameFrom points to the predecessor on the cheapest
        /// known route, and the start points to itself. CostSoFar is the cost of that route and
        /// Depth is its number of moves.
        /// </summary>
        public class Node : FastPriorityQueueNode
        {
            public WorldPosition3i Pos;
            public WorldPosition3i CameFrom;
            public float CostSoFar;
            public int Depth;

            public Node(WorldPosition3i pos, WorldPosition3i cameFrom, float costSoFar, int depth)
            {
                this.Pos = pos;
                this.CameFrom = cameFrom;
                this.CostSoFar = costSoFar;
                this.Depth = depth;
            }
        }

        private SearchStatus Search(Func<WorldPosition3i, NeighborInfo[]> neighbors, Vector3 facing, WorldPosition3i groundStart, WorldPosition3i groundGoal, RouteProperties routeProps, int maxQueue = 1000, int maxSteps = 40, bool verifyGround = true)
        {
            if (routeProps == null) routeProps = new RouteProperties();
            StartPosition = groundStart;
            // Priorities are CostSoFar plus the distance to the goal; the start enters with
            // priority 0.
            FastPriorityQueue<Node> queue = new FastPriorityQueue<Node>(maxQueue + MaxNeighbors);
            var n = new Node(groundStart, groundStart, 0, 0);
            queue.Enqueue(n, 0);
            GroundNodes[groundStart] = n;

            while (queue.Count > 0)
            {
                // Resolves the dequeued position through the dictionary. Because each position has
                // a single Node, this is the same instance that was dequeued.
                Node node = GroundNodes[queue.Dequeue().Pos];

                // The goal ends the loop when it is dequeued, not when it is first discovered, so
                // its cost is the best the queue order allows.
                if (node.Pos.Equals(groundGoal))
                    break;

                if (queue.Count >= maxQueue)
                    return SearchStatus.QueueFullExit;

                // Depth counts moves from the start. With maxSteps 40, a node at depth 40 is still
                // expanded, so a goal 41 moves away can still be reached. Dequeuing any other node
                // at depth 41 ends the search.
                if (node.Depth > maxSteps)
                    return SearchStatus.MaxNodesExit;

                // The horizontal direction this node was entered from. It is zero for the start
                // because the start's CameFrom equals its Pos.
                var nodeToPosDelta = node.Pos.WrappedDifference(node.CameFrom).XZ;
                foreach (var neighborInfo in neighbors(node.Pos))
                {
                    var nextPos = neighborInfo.Pos;
                    // A MaxTargetLocationHeightDelta of -1 or less disables the vertical limit.
                    // With a limit of 1, for example, a step from Y 10 to Y 12 is skipped.
                    if (!nextPos.IsValid || routeProps.MaxTargetLocationHeightDelta > -1 && Math.Abs(nextPos.Y - node.Pos.Y) > routeProps.MaxTargetLocationHeightDelta)
                        continue;

                    // Adds the turn angle in radians between the incoming and outgoing horizontal
                    // directions, plus 2 for any change in Y. A straight step adds 0, and a
                    // right-angle turn on level ground adds about 1.57.
                    float DirChangeCost = 0.0f;
                    if (routeProps.RotationBasedPath)
                    {
                        if (nodeToPosDelta != Vector2i.Zero)
                        {
                            var newDir = nextPos.WrappedDifference(node.Pos).XZ;
                            if (newDir != Vector2i.Zero)
                                DirChangeCost += MathF.Abs(newDir.AngleRad(nodeToPosDelta));
                        }

                        // We don't like heights changes!
                        if (nextPos.Y != node.Pos.Y)
                            DirChangeCost += 2;
                    }

                    float newCost = node.CostSoFar + neighborInfo.Cost + DirChangeCost;
                    int depth = node.Depth + 1;

                    // An already-known position is only relaxed when the new route is strictly
                    // cheaper; equal-cost routes keep the first predecessor.
                    if (GroundNodes.TryGetValue(nextPos, out n))
                    {
                        if (newCost < n.CostSoFar)
                        {
                            n.CostSoFar = newCost;
                            n.Depth = depth;
                            // A node that was already dequeued is no longer in the queue, so it is
                            // pushed back in and its lower cost can spread to its neighbors again.
                            if (queue.Contains(n))
                                queue.UpdatePriority(n, newCost + WorldPosition3i.Distance(nextPos, groundGoal));
                            else  // in this case, the node must have been discarded
                                queue.Enqueue(n, newCost + WorldPosition3i.Distance(nextPos, groundGoal));
                            n.CameFrom = node.Pos;
                        }
                    }
                    else
                    {
                        n = new Node(nextPos, node.Pos, newCost, depth);
                        GroundNodes[nextPos] = n;
                        queue.Enqueue(n, newCost + WorldPosition3i.Distance(nextPos, groundGoal));
                    }
                }
            }
            // The loop ends without a break only when the queue empties, so a goal that was never
            // discovered means no route exists within the given limits.
            if (!GroundNodes.ContainsKey(groundGoal))
                return SearchStatus.Unpathable;

            // Compute the path to vector pos
            if (verifyGround)
                GetPathToGroundPos(groundGoal);
            else
                GetPathToPos(groundGoal);
            return SearchStatus.PathFound;
        }

        /// <summary>
        /// Converts a path position to the block one unit below it. If that block cannot be
        /// created, the position becomes Invalid and GetPathToPos clears the path when no node
        /// exists for it.
        /// </summary>
        public void GetPathToPathPos(Vector3 targetPathPos) => GetPathToGroundPos(WorldPosition3i.TryCreate(targetPathPos - Vector3.UnitY, out WorldPosition3i pos) ? pos : WorldPosition3i.Invalid);

        public void GetPathToGroundPos(WorldPosition3i groundPos)
        {
            GetPathToPos(groundPos);
        }

        public void GetPathToWaterPos(WorldPosition3i groundPos)
        {
            GetPathToPos(groundPos);
        }

        /// <summary>
        /// Rebuilds the route by following CameFrom links back from the target. GroundPath is
        /// cleared first, so an unknown target leaves it empty.
        /// </summary>
        private void GetPathToPos(WorldPosition3i groundPos)
        {
            GroundPath.Clear();
            if (!this.GroundNodes.ContainsKey(groundPos))
                return;

            var node = GroundNodes[groundPos];
            // The walk stops at the start, the only node whose CameFrom is its own position.
            while (node.CameFrom != node.Pos)
            {
                GroundPath.Add(node.Pos);
                node = GroundNodes[node.CameFrom];
            }
            // Adds the start, then reverses the list. A chain G→B→A→start becomes [start, A, B,
            // G].
            GroundPath.Add(node.Pos);
            GroundPath.Reverse();
        }

        public bool QueueFull => Status == SearchStatus.QueueFullExit;
        public bool NodesFull => Status == SearchStatus.MaxNodesExit;
    }

    // Exit conditions supported by the custom search
    public class AStarSearchCustom : AStarSearch
    {
        /// <summary>
        /// Reads GoalPosition, so that field must be set before the search runs.
        /// </summary>
        public static float DefaultGoalHeuristic(AStarSearchCustom search, WorldPosition3i nextPosition) => WorldPosition3i.Distance(nextPosition, search.GoalPosition);

        public WorldPosition3i GoalPosition = WorldPosition3i.Invalid;
        /// <summary>
        /// The node being expanded, exposed so that an exit condition can inspect it.
        /// </summary>
        public Node CurrentNode;
        public AStarSearchCustom(WorldPosition3i startGroundPos, WorldPosition3i goalGroundPos, int maxQueue = 1000, int maxSteps = 40, Func<WorldPosition3i, NeighborInfo[]> neighbors = null, Func<AStarSearchCustom, bool> exitCondition = null, Func<AStarSearchCustom, WorldPosition3i, float> heuristic = null)
        {
            StartPosition = startGroundPos;
            // Set before Search runs because the default heuristic reads it during the search.
            GoalPosition = goalGroundPos;

            // By default there are no turn or height penalties and no vertical limit; each step's
            // cost comes only from the neighbor data.
            if (neighbors == null) neighbors = RouteCacheData.Neighbors;            
            if (heuristic == null) heuristic = DefaultGoalHeuristic;

            Status = Search(startGroundPos, goalGroundPos, maxQueue, maxSteps, neighbors, exitCondition, heuristic);
        }

        private SearchStatus Search(WorldPosition3i groundStart, WorldPosition3i groundGoal, int maxQueue, int maxSteps, Func<WorldPosition3i, NeighborInfo[]> neighbors, Func<AStarSearchCustom, bool> exitCondition, Func<AStarSearchCustom, WorldPosition3i, float> heuristic)
        {
            FastPriorityQueue<Node> queue = new FastPriorityQueue<Node>(maxQueue+MaxNeighbors);
            Node n = new Node(groundStart, groundStart, 0, 0);
            queue.Enqueue(n, 0);
            GroundNodes[groundStart] = n;

            while(queue.Count > 0)
            {
                CurrentNode = GroundNodes[queue.Dequeue().Pos];

                // Checked before the goal test, so it can end the search even on the goal itself.
                // It returns CustomExit without building a path.
                if(exitCondition != null && exitCondition(this))
                    return SearchStatus.CustomExit;

                if (CurrentNode.Pos.Equals(groundGoal))
                    break;
         
                // The depth and queue checks run in the opposite order from the base search. Both
                // return before the node is expanded.
                if (CurrentNode.Depth > maxSteps) 
                    return SearchStatus.MaxNodesExit;

                if (queue.Count >= maxQueue)
                    return SearchStatus.QueueFullExit;
 
                foreach (var neighborInfo in neighbors(CurrentNode.Pos))
                {
                    var nextPos = neighborInfo.Pos;
                    if (!nextPos.IsValid)
                        continue;

                    float newCost = CurrentNode.CostSoFar + neighborInfo.Cost;
                    int depth = CurrentNode.Depth + 1;

                    if (GroundNodes.TryGetValue(nextPos, out n))
                    {
                        if (newCost < n.CostSoFar)
                        {
                            // Only the cost and the predecessor change here; Depth keeps the value
                            // from when the node was first discovered.
                            n.CostSoFar = newCost;                           
                            if (queue.Contains(n))
                                queue.UpdatePriority(n, newCost + heuristic(this, nextPos));
                            else  // in this case, the node must have been discarded
                                queue.Enqueue(n, newCost + heuristic(this, nextPos));
                            n.CameFrom = CurrentNode.Pos;
                        }
                    }
                    else
                    {
                        n = new Node(nextPos, CurrentNode.Pos, newCost, depth);
                        GroundNodes[nextPos] = n;
                        queue.Enqueue(n, newCost + heuristic(this, nextPos));
                    }
                }
            }
            // Unlike the base search, this always builds GroundPath through GetPathToGroundPos.
            if (!GroundNodes.ContainsKey(groundGoal))
                return SearchStatus.Unpathable;

            // Compute the path to vector pos
            GetPathToGroundPos(groundGoal);
            return SearchStatus.PathFound;
        }
    }
}
