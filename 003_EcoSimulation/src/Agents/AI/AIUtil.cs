/*
 * Static helpers that agents use to pick movement targets and build routes. Swim targets are
 * sampled at random distances around the agent and lifted to the water surface or a random depth.
 * Each one is then clipped along a voxel line to the last swimmable block. Ground routing runs an
 * A* search between the nearest walkable ground positions, smooths the ground path by line of
 * sight and turns it into a Route, with a basic start-to-target route as a fallback.
 * GetPathPosNear finds a walkable spot a set distance from a target on the start's side, and
 * GetRouteToAny reuses one search across a queue of targets.
 */
using Eco.Core.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Principal;
using Eco.Shared.Utils;
using Eco.Core.Data.QuickLog;
using Eco.Shared.Math;
using Eco.Simulation.RouteProbing;
using Eco.Shared.Pathing;
using Priority_Queue;
using Eco.World.Blocks;
using Eco.Shared;
using Eco.World;
using Vector3 = System.Numerics.Vector3;
using Vector2 = Eco.Shared.Math.Vector2;
using Math = System.Math;

namespace Eco.Simulation.Agents.AI
{
    public static class AIUtil
    {
        /// <summary>
        /// Returns the roll together with a label; the P0 format turns 0.25 into "25% chance".
        /// </summary>
        public static (bool, string) Chance(float chance)
        {
            return (RandomUtil.Chance(chance), $"{chance:P0} chance");
        }

        /// <summary>
        /// Lazy iterator: nothing is computed until enumerated. Because of the do-while, it yields
        /// one position per try and at least one even when tryCount is below 1.
        /// </summary>
        public static IEnumerable<Vector3> FindTargetSwimPositions(Vector3 position, float minRadius, float maxRadius, Vector2 direction, float minDirectionOffsetDegrees = 0, float maxDirectionOffsetDegrees = 0, int tryCount = 10, bool surface = true)
        {
            int tries = 0;
            do
            {
                // Runs from 0 on the first try to 1 on the last, so the cone of allowed headings
                // widens as tries go on; with tryCount 10, the third try (tries 2) gets t = 2/9 ≈
                // 0.22.
                var t = (float) tries/(tryCount - 1);

                Vector2 dir;
                // A zero direction means no preferred heading, so any angle around the full circle
                // is allowed.
                if (direction == Vector2.zero)
                {
                    dir = Vector2.right.Rotate(RandomUtil.Range(0f, 360f));
                }
                else
                {
                    // The offset is the full width of the cone: Range(-0.5, 0.5) times an offset
                    // of 60 rotates the heading by between -30 and 30 degrees.
                    var offset = Mathf.Lerp(minDirectionOffsetDegrees, maxDirectionOffsetDegrees, t);
                    dir = direction.Rotate(RandomUtil.Range(-0.5f, 0.5f)*offset).Normalized;
                }

                // Works on the horizontal plane only; the height is chosen below from the world
                // column at that spot.
                var targPos = position.XZ() + dir*RandomUtil.Range(minRadius, maxRadius);

                var ylevel = World.World.GetTopSolidBlockY(targPos.RoundUp);
                var waterlevel = World.World.GetWaterHeight(targPos.RoundUp);
                // In surface mode, or where the water is no higher than the ground, the target
                // sits at the higher of the two levels. Otherwise it gets a random height between
                // the ground top and the water level, for example between 10 and 15 for ground 10
                // and water 15.
                var targPosXyz = surface || waterlevel <= ylevel ? targPos.X_Z(Math.Max(waterlevel,ylevel)) : targPos.X_Z(RandomUtil.Range((int)ylevel, waterlevel));

                // The raw sample may pass through terrain, so it is pulled back to the last
                // swimmable voxel on the way there.
                targPosXyz = TargetPositionIsValidSwimming(position, targPosXyz, minRadius);

                yield return targPosXyz;
                tries++;
            } while (tries < tryCount);
        }

        /// <summary>
        /// Walks the voxels on the line from start to target. Each swimmable voxel becomes the new
        /// result, and the first non-swimmable voxel stops the walk and keeps the previous one. The
        /// result is snapped to a voxel position unless the traversal visits none, in which case
        /// the target comes back unchanged.
        /// </summary>
        public static Vector3 TargetPositionIsValidSwimming(Vector3 startPosition, Vector3 targetPosition, float minDistance)
        {
            // Starting from the start position means a blocked first voxel sends back the start
            // itself.
            Vector3 prevPos = startPosition;
            GridUtils.FastVoxelTraversal(startPosition, targetPosition,
            (voxel) =>
            {
                var aboveBlock = World.World.GetBlock(voxel + Vector3i.Up);
                var block = World.World.GetBlock(voxel);

                if (!IsValidSwimBlock(block))
                {
                    targetPosition = prevPos;
                    return false;
                }
                else
                {
                    targetPosition = (Vector3)voxel;
                    prevPos = targetPosition;
                }

                return true;
            });

            return targetPosition;
        }

        public static bool IsValidSwimBlock(Block block)
        {
            // A water block counts, and so does a non-solid block flagged as underwater.
            return block is IWaterBlock || (!block.Is<Solid>() && block.Is<UnderWater>());
        }


        /// <summary>
        /// Builds a route from an existing or new A* search. A ground path of two or more nodes is
        /// smoothed into a full route. Otherwise a basic start-to-target route is made if
        /// allowBasic is set, and failing that the default route value is returned.
        /// </summary>
        public static Route GetRoute(Vector3 facing, Vector3 startPos, Vector3 targetPos, TraversalData traversal, AStarSearch search = null, RouteProperties routeProps = null, bool allowBasic = true)
        {
            // If on top of the ground, need to find route starting 1 above
            if (World.World.IsTopGround(startPos.XYZi()))
            {
                startPos += Vector3.UnitY;
            }

            if (search == null)
            {
                // With no caller-supplied search, one is built with Search's default queue and
                // step limits.
                search = Search(facing, startPos, targetPos, routeProps: routeProps);
            }

            Route route = default;

            // One node or none means the search found no usable path between distinct ground
            // positions.
            if (search.GroundPath.Count > 1)
            {
                var smoothPath = RouteSmoothing.LineOfSightSmoothGroundPosition(search, startPos + -Vector3.UnitY);
                route = RouteFactory.Create(traversal, facing, smoothPath, false);
            }
            else if (allowBasic)
            {
                route = RouteFactory.CreateBasic(traversal, facing, startPos, targetPos);
            }

            return route;
        }

        /// <summary>
        /// Returns the default route when GetPathPosNear hands back the start, which is its signal
        /// that no walkable spot exists near the target.
        /// </summary>
        public static Route GetRouteFacingTarget(Vector3 facing, Vector3 startPathPos, Vector3 targetPathPos, TraversalData traversal, float separationDistance, AStarSearch search = null, RouteProperties routeProps = null, bool allowBasic = true)
        {
            targetPathPos = GetPathPosNear(startPathPos, targetPathPos, separationDistance);

            return targetPathPos == startPathPos ? default : GetRoute(facing, startPathPos, targetPathPos, traversal, search, routeProps, allowBasic);
        }

        /// <summary>
        /// Snaps the target's height to a walkable path position above it, then looks for a
        /// walkable spot separationDistance away, starting on the side facing the start. For
        /// example, with separation 2 and the start due east, it first tests the spot 2 blocks east
        /// of the target. If that is blocked it rotates the offset 45 degrees each way, then 90, up
        /// to 180, and the first hit is raised one block.
        /// </summary>
        public static Vector3 GetPathPosNear(Vector3 startPathPos, Vector3 targetPathPos, float separationDistance)
        {
            var posTestTarget = RouteManager.NearestWalkablePathPosAbove(targetPathPos.XYZi(), 2);
            // Returning the start is the sentinel that GetRouteFacingTarget and GetRouteToAny
            // check for.
            if (!posTestTarget.IsValid) return startPathPos;

            targetPathPos.Y = posTestTarget.Y;

            var dist = (startPathPos - targetPathPos).XZ().Normalized * separationDistance;

            // i = 0 tests the same unrotated spot twice. If no angle works, the target keeps its
            // snapped height with no offset.
            for (int i = 0; i <= 4; i++)
            {
                if (RouteManager.NearestWalkablePathPosAbove((targetPathPos + dist.Rotate(i * 45).X_Z()).XYZi(), 0).IsValid)
                {
                    targetPathPos += Vector3i.Up + dist.Rotate(i * 45).X_Z();
                    break;
                }

                if (RouteManager.NearestWalkablePathPosAbove((targetPathPos + dist.Rotate(i * -45).X_Z()).XYZi(), 0).IsValid)
                {
                    targetPathPos += Vector3i.Up + dist.Rotate(i * -45).X_Z();
                    break;
                }
            }

            return targetPathPos;
        }

        /// <summary>
        /// Both ends are first moved to nearest walkable ground, searched with a range argument of
        /// 10. Water neighbours take precedence, then jump neighbours when routeProps asks for a
        /// rotation-based path, else plain neighbours.
        /// </summary>
        public static AStarSearch Search(Vector3 facing, Vector3 startPos, Vector3 targetPos, int maxQueue = 1000, int maxSteps = 40, RouteProperties routeProps = null, bool includeWater = false)
        {
            var startGround = RouteManager.NearestWalkableGroundPos(startPos.XYZi(), 10);
            var targetGround = RouteManager.NearestWalkableGroundPos(targetPos.XYZi(), 10);

            return new AStarSearch(
                includeWater   ? RouteCacheData.NeighborsIncludeWater :
                routeProps?.RotationBasedPath ?? false? RouteCacheData.NeighborsWithJumps : RouteCacheData.Neighbors,
                facing,
                startGround,
                targetGround,
                maxQueue, maxSteps, routeProps);
        }

        /// <summary>
        /// Queue.Peek throws on an empty queue, so callers must pass at least one option. The
        /// search is built once toward the first option and re-aimed at each later one. Options are
        /// dequeued from the caller's own queue, and originalTarget ends on the option that
        /// succeeded or the last one tried.
        /// </summary>
        public static Route? GetRouteToAny(Vector3 facing, Vector3 startPathPos, Queue<Vector3> targetOptions, TraversalData traversal, out Vector3 originalTarget, int maxQueue = 1000, int maxSteps = 40, float subtractDistance = 0, RouteProperties routeProps = null)
        {
            originalTarget = targetOptions.Peek();
            var search = Search(facing, startPathPos, originalTarget, maxQueue, maxSteps, routeProps);

            while (targetOptions.Count > 0)
            {
                originalTarget = targetOptions.Dequeue();
                var targetPos = GetPathPosNear(startPathPos, originalTarget, subtractDistance);
                // An option with no walkable spot nearby is skipped and the next option is tried.
                if (targetPos == startPathPos) continue;

                search.GetPathToPathPos(targetPos);
                // Paths of two nodes up to maxSteps - 1 are accepted; longer ones fall through to
                // the next option.
                if (search.GroundPath.Count > 1 && search.GroundPath.Count < maxSteps)
                {
                    var smoothPath = RouteSmoothing.LineOfSightSmoothGroundPosition(search, startPathPos + Vector3i.Down, targetPos + Vector3i.Down);
                    return RouteFactory.Create(traversal, facing, smoothPath, false);
                }
            }

            return null;
        }
    }
}
