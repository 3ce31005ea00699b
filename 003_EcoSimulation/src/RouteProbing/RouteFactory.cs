/*
 * Builds Route objects from lists of ground points. Each point is raised one block, wrapped into
 * the world bounds, given extra points where a step crosses the wrap seam, and passed through
 * IgnoreRepeats. One of two passes then turns the positions into a PathSegment array. The smooth
 * pass walks backwards to set arc directions, then forwards to add up distance and time. The tile
 * pass walks forwards once and prices turns, climbs and jumps. World block lookups set the
 * swimming flag on both passes and decide jumps on the tile pass.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Numerics;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Math.Wrapping;
using Eco.Shared.Pathing;
using Eco.Shared.Voxel;
using Eco.Shared.Utils;
using Eco.World;
using Eco.World.Blocks;
using VoxelWorld = Eco.Shared.Voxel.World;
using BlockWorld = Eco.World.World;

namespace Eco.Simulation.RouteProbing {
    /// <summary>
    /// Provides methods to create routes from ground points and calculate direction.
    /// </summary>
    public static class RouteFactory {
        /// <summary>
        /// Creates a route through the given ground points.
        /// </summary>
        public static Route Create(TraversalData traversal, Vector3 facing, IEnumerable<Vector3> groundPoints, bool smooth = false)
            => new Route(traversal, facing, PointsToWayPoints(traversal, facing, GroundPointsToPathPoints(groundPoints).ToList(), true, smooth), smooth);

        /// <summary>
        /// Two-point route with smoothing off; the points still go through wrapping.
        /// </summary>
        public static Route CreateBasic(TraversalData traversal, Vector3 facing, Vector3 start, Vector3 end) => RouteFactory.Create(traversal, facing, new[] { start, end }, false);

        /// <summary>
        /// Adds one to Y so each position is the block above the given ground block.
        /// </summary>
        private static IEnumerable<Vector3> GroundPointsToPathPoints(IEnumerable<Vector3> groundPoints) => groundPoints.Select(x => x + Vector3.UnitY);

        /// <summary>
        /// Create always passes doWrap as true; with false, the list is used exactly as given.
        /// </summary>
        private static PathSegment[] PointsToWayPoints(TraversalData traversal, Vector3 facingDir, List<Vector3> pathPoints, bool doWrap, bool smooth) {
            var waypointPositions = doWrap ? WrappedPositions(pathPoints.ToArray()).IgnoreRepeats().ToList() : pathPoints;
            return smooth ? PosListToWaypointsSmooth(traversal, facingDir, waypointPositions).ToArray()
                          : PosListToWaypoints(traversal, facingDir, waypointPositions).ToArray();
        }

        /// <summary>
        /// Needs at least two positions, because the direction of the last step reads posList[Count
        /// - 2]. The segments are built from the end back to the start, since each arc direction
        /// comes from the arc of the segment after it.
        /// </summary>
        private static PathSegment[] PosListToWaypointsSmooth(TraversalData traversal, Vector3 facingDir, List<Vector3> posList) {
            PathSegment[] waypoints = new PathSegment[posList.Count];
            Vector3 arcDirection = ((WrappedPosition3i)posList[posList.Count - 1]).WrappedDifference((WrappedPosition3i)posList[posList.Count - 2]).WithY(0).Normalized;
            int waypointIndex = posList.Count - 1;
            // Turns are tighter when moving below running speed.
            var turnRadius = traversal.Speed < traversal.RunningSpeed ? 0.9f : 2.2f;
            // Angular speed is linear speed divided by radius, converted to degrees: a Speed of
            // 2.2 with radius 2.2 gives 1 radian, about 57.3 degrees per second.
            var maxTurnPerSec = Mathf.RadToDeg(traversal.Speed / turnRadius);
            foreach (var pathEnd in posList.AsEnumerable().Reverse()) {
                var block = BlockWorld.GetBlock((WrappedPosition3i)pathEnd);
                // For the first element the index is -1, so its start comes from
                // GetAtIndexOrLast's handling of an out-of-range index.
                var pathStart = posList.GetAtIndexOrLast(waypointIndex - 1);
                Vector3 arcCenter = new Vector3(), arcEnterPos = new Vector3();
                var movement = PathSegment.MovementType.Line;
                // A height change between the ends makes a straight DirectLine segment, whose arc
                // centre and entry point are both the end; a flat segment gets an Arc.
                bool shouldGoDirectlyToDest = pathStart.Y != pathEnd.Y;
                if (shouldGoDirectlyToDest)
                    movement = PathSegment.MovementType.DirectLine;
                else
                    movement = PathSegment.MovementType.Arc;

                var startPoint = pathStart;
                var endPoint = pathEnd;
                arcCenter = shouldGoDirectlyToDest ? pathEnd : GeometryUtils.GetCirclePoint(startPoint, endPoint, arcDirection, turnRadius);
                arcEnterPos = shouldGoDirectlyToDest ? pathEnd : GeometryUtils.GetTangentPoint(startPoint, endPoint, arcDirection, arcCenter, turnRadius);

                WaypointFlags flags = WaypointFlags.None;
                if (block?.IsWater() == true)
                    flags |= WaypointFlags.Swimming;

                // Distance, turn and time are left at zero here and filled in by the forward loop
                // below.
                waypoints[waypointIndex] = new PathSegment(movement, 0, 0, arcDirection, 0, 0, pathEnd, arcCenter, arcEnterPos, turnRadius, flags);

                waypointIndex--;
                // The direction for the earlier segment runs from its start to this arc's entry
                // point. When both round to the same block, the float difference is used instead
                // of the wrapped block difference.
                var arcDirEnd = (WrappedPosition3i)arcEnterPos.WithY(0);
                var curDirEnd = (WrappedPosition3i)pathStart.WithY(0);
                if (arcDirEnd != curDirEnd)
                    arcDirection = (arcDirEnd.WrappedDifference(curDirEnd)).WithY(0).Normalized;
                else
                    arcDirection = (arcEnterPos - pathStart).WithY(0).Normalize();
            }

            // playerTs sums travelled distance and playerTotalTime sums move time plus turn time,
            // so each segment stores running totals.
            var playerTs = 0f;
            var playerTotalTime = 0f;
            for (int i = 0; i < waypoints.Length; i++) {
                var waypoint = waypoints[i];
                var prevWaypoint = waypoints.GetAtIndexOrLast(i - 1);
                var prevPos = prevWaypoint.EndPos;
                var arcEnter = waypoint.ArcEnterPos;
                // The first segment turns from the caller's facing, covers no distance and has
                // movement None, so it marks the starting point.
                var prevDir = i == 0 ? facingDir : prevWaypoint.EndDir;
                var endDir = waypoint.EndDir;
                var turnAngle = prevDir.XZ().AngleDeg(endDir.XZ());
                var turnAngleAbs = Mathf.Abs(turnAngle);
                // Distance is measured to the arc entry point, not the end position, so the length
                // of the arc itself is not added.
                var distance = i == 0 ? 0 : VoxelWorld.WrappedDistance(prevPos, arcEnter);
                var playerSpeed = traversal.IsWander ? traversal.Speed : traversal.RunningSpeed;
                var movement = waypoint.Movement;
                if (i == 0)
                    movement = PathSegment.MovementType.None;
                // When not wandering, height-changing steps use twice the wandering speed instead
                // of running speed.
                if (movement == PathSegment.MovementType.DirectLine && !traversal.IsWander)
                    playerSpeed = traversal.WanderingSpeed * 2;

                var moveTime = distance / playerSpeed;
                // For example, a 90 degree turn at 57.3 degrees per second adds about 1.57
                // seconds.
                var turnTime = turnAngleAbs / maxTurnPerSec;
                playerTs += distance;
                playerTotalTime += moveTime + turnTime;
                waypoints[i] = new PathSegment(movement, playerTs, turnAngle, waypoint.EndDir, playerTotalTime, turnTime, waypoint.EndPos, waypoint.ArcCenter, waypoint.ArcEnterPos, waypoint.ArcRadius, waypoint.Flags);
            }

            return waypoints;
        }

        /// <summary>
        /// Tile-by-tile pass: each position becomes one segment with cumulative distance and time,
        /// a turn angle and flags for jumping and swimming.
        /// </summary>
        private static PathSegment[] PosListToWaypoints(TraversalData traversal, Vector3 facingDir, List<Vector3> posList) {
            PathSegment[] waypoints = new PathSegment[posList.Count];
            float distance = 0;
            float time = 0;
            int i = 0;
            Vector3 prev = new Vector3();

            // Works out a fixed time added at the final waypoint. With Speed 4: gearshiftTime
            // 1.333, minSpeed 2, midSpeed 3, avgSpeed 2.5, actual 0.333, average 0.533, difference
            // 0.2, times 4 gives 0.8 seconds.
            float gearshiftTime = traversal.Speed/3;
            const float minSpeedPercent = 0.5f;
            float minSpeed = minSpeedPercent * traversal.Speed;
            float midSpeed = minSpeed + (traversal.Speed - minSpeed) / 2;
            float avgSpeed = minSpeedPercent * minSpeed + 0.5f * midSpeed;
            float actualGearshiftTime = gearshiftTime / traversal.Speed;
            float avgGearshiftTime = gearshiftTime / avgSpeed;
            float timebonus = avgGearshiftTime - actualGearshiftTime;
            timebonus *= 4;

            foreach (var pos in posList) {
                var block = BlockWorld.GetBlock((WrappedPosition3i)pos);
                // The position after this one, used to find the direction of the next step.
                var nextTile = posList.GetAtIndexOrLast(i + 1);
                float tileDistance = 0;
                float turnTime = 0;
                float turn = 0;
                Vector3 direction = new Vector3();
                bool requiresJump = false;
                if (i > 0) {
                    tileDistance = VoxelWorld.WrappedDistance(prev, pos);
                }

                distance += tileDistance;

                // calculate turning times
                WaypointFlags waypointFlags;
                // prev starts as the zero vector, so the first position is still handled unless it
                // is the zero vector. A repeated position adds no time and leaves the facing
                // unchanged.
                if (prev != pos) {
                    direction = (Vector3)((WrappedPosition3i)nextTile).WrappedDifference((WrappedPosition3i)pos);
                    direction = direction.Normalize();
                    // The turn is measured from the current facing to the direction of the coming
                    // step.
                    turn = facingDir.XZ().AngleDeg(direction.XZ());
                    var turnAngleAbs = Mathf.Abs(turn);

                    // A jump is flagged only after the first point, at a turn of 70 degrees or
                    // more, next to a neighbour column that is blocked at every height checked.
                    // Height changes widen the check to one block up and down.
                    var hasSharpTurn = turnAngleAbs >= 70;
                    var hasYChange = i > 0 && pos.Y != prev.Y;
                    var hasMultipleAvailableDirectionChanges = HasAnyAdjacentObstacles((Vector3i)pos, hasYChange ? 1 : 0, false);
                    requiresJump = i > 0 && hasSharpTurn && hasMultipleAvailableDirectionChanges;

                    var speed = traversal.Speed;
                    // Climbing or dropping runs at 85 percent speed, never faster than 2.5.
                    if (hasYChange) {
                        speed *= 0.85f;
                        speed = Mathf.Min(speed, 2.5f);
                    }
                    var moveTime = tileDistance / speed;
                    if (i == posList.Count - 1)
                        moveTime += timebonus;

                    // Turn time is degrees divided by RotationSpeed.
                    if (turnAngleAbs > 0) {
                        turnTime += turnAngleAbs / traversal.RotationSpeed;                        
                    }

                    // Air speed is 0.65 of Speed, so the extra time is 1.5/Speed times (1/0.65 -
                    // 1), then tripled: about 2.42/Speed, or 0.61 seconds at Speed 4.
                    if (requiresJump) {
                        const float TIME_SPENT_IN_AIR = 1.5f;
                        const float TURNING_CONTROL = 0.3f; // 30 percent control over direction while in air.
                        var airSpeed = traversal.Speed * (TURNING_CONTROL + (1 - TURNING_CONTROL) / 2);

                        var airTime = TIME_SPENT_IN_AIR / traversal.Speed;
                        var totalAirTime = TIME_SPENT_IN_AIR / airSpeed;
                        var extraAirTime =  totalAirTime - airTime; 
                        turnTime += extraAirTime * 2 * 1.5f;
                    }

                    time += turnTime + moveTime;
                }
                waypointFlags = WaypointFlags.None;
                if (requiresJump)
                    waypointFlags |= WaypointFlags.Jump;
                if (block?.IsWater() == true)
                    waypointFlags |= WaypointFlags.Swimming;
                
                // facingDir is stored before it is updated below, so each segment records the
                // facing held on arrival at its position.
                waypoints[i] = new PathSegment(distance, turn, facingDir, time, turnTime, pos, waypointFlags);
                prev = pos;
                i++;
                // direction stays default when the position repeats the previous one, which keeps
                // the last real facing.
                if (direction != default)
                    facingDir = direction;
            }

            return waypoints;
        }

        /// <summary>
        /// Needs a non-empty array. Each point after the first is preceded by any seam-crossing
        /// points between it and the point before.
        /// </summary>
        private static IEnumerable<Vector3> WrappedPositions(Vector3[] pts) {
            yield return VoxelWorld.GetWrappedWorldPosition(pts[0]);
            for (int i = 1; i < pts.Length; i++) {
                var prev = VoxelWorld.GetWrappedWorldPosition(pts[i-1]);
                var pt = VoxelWorld.GetWrappedWorldPosition(pts[i]);
                foreach (var between in GetWrapMidpoints(prev, pt))
                    yield return between;
                yield return pt;
            }
        }

        /// <summary>
        /// Returns nothing when prev is the zero vector, or when both the X and Z gaps are within
        /// half the world size, since then the step does not cross the seam.
        /// </summary>
        private static IEnumerable<Vector3> GetWrapMidpoints(Vector3 prev, Vector3 position) {
            position = VoxelWorld.GetWrappedWorldPosition(position);
            var size = VoxelWorld.WrappedVoxelSize;
            if (prev == default || (MathF.Abs(position.X - prev.X) <= size.x / 2 && MathF.Abs(position.Z - prev.Z) <= size.z / 2))
                yield break;

            var startPosition = prev;
            // The end may lie outside the world range; that is how a seam crossing shows up.
            var endPosition = VoxelWorld.ClosestWrappedLocation(startPosition, position); // get the closest wrapping position
            var direction = endPosition - startPosition;
            List<float> multipliers = new(); // used for calculating closest points 

            // A multiplier is the fraction of the step that reaches the edge. With size.x 100,
            // start X 98 and end X 103: (100 - 98) / 5 = 0.4.
            if (endPosition.X < 0 || endPosition.X >= size.x)
                multipliers.Add((direction.X < 0 ? startPosition.X : size.x - startPosition.X) / MathF.Abs(direction.X));

            if (endPosition.Z < 0 || endPosition.Z >= size.z)
                multipliers.Add((direction.Z < 0 ? startPosition.Z : size.z - startPosition.Z) / MathF.Abs(direction.Z));

            // Crossing both axes at the same fraction is one corner crossing, so only one point
            // pair is made.
            if (multipliers.Count == 2 && MathF.Abs(multipliers[0] - multipliers[1]) < 0.0001f)
                multipliers.RemoveAt(1);
            multipliers.Sort(); // Sort, so we can make sure that pts are in traversing order

            for (int i = 0; i < multipliers.Count; i++) {
                var pt = VoxelWorld.GetWrappedWorldPosition(startPosition + (direction * multipliers[i])); // closest point

                var second = pt;
                // The crossing point wraps to about 0. pt becomes the exit side, moved to the far
                // edge when moving forward, and second becomes the entry side, so each crossing
                // yields an exit point and then an entry point.
                if (pt.X < 1e-5f && direction.X > 0)
                    pt.X = size.x;

                if (pt.Z < 1e-5f && direction.Z > 0)
                    pt.Z = size.z;

                if (second.X < 1e-5f && direction.X < 0)
                    second.X = size.x;

                if (second.Z < 1e-5f && direction.Z < 0)
                    second.Z = size.z;


                // Points are rounded, and a point is skipped when it equals the step's start or
                // end.
                var ptRounded = (Vector3)pt.Round();
                if (prev != ptRounded) // avoid adding same point twice!
                    yield return ptRounded;

                var secondRounded = (Vector3)second.Round();
                if (secondRounded != position) // avoid adding same point twice!
                    yield return secondRounded;
            }
        }

        /// <summary>
        /// A block is walkable when it is solid, or water when swimming is allowed, and neither of
        /// the two blocks above is solid or water. Reaching a height that is not legal counts as
        /// clear headroom.
        /// </summary>
        private static bool IsBlockWalkable(Vector3i position, bool canSwim) {
            var block = BlockWorld.GetBlock(position);
            if (!block.Is<Solid>() && !(canSwim && block.IsWater()))
                return false;

            var head = position;
            for (int i = 0; i < 2; i++) {
                head = head + Vector3i.Up;
                if (!BlockWorld.IsLegalVerticalPosition((Vector3)head))
                    return true;
                block = BlockWorld.GetBlock(head);
                if (block.Is<Solid>() || block.IsWater())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the eight horizontal neighbours and returns true at the first one whose every
        /// height in the range is an obstacle. A neighbour is not blocked if any height within
        /// acceptableYOffset is passable.
        /// </summary>
        private static bool HasAnyAdjacentObstacles(Vector3i position, int acceptableYOffset, bool canSwim) {
            // Positions outside the legal height range never count as obstacles.
            bool IsObstacle(Vector3i pos, bool canSwim) => BlockWorld.IsLegalVerticalPosition((Vector3)pos) && !IsBlockWalkable(pos, canSwim);
            Vector3i offset = Vector3i.Zero;
            for (offset.x = -1; offset.x <= 1; offset.x++) {
                for (offset.z = -1; offset.z <= 1; offset.z++) {
                    if (offset.x == 0 && offset.z == 0)
                        continue;

                    bool allBlocked = true;
                    for (offset.y = -acceptableYOffset; offset.y <= acceptableYOffset; offset.y++) {
                        var neighbourPos = VoxelWorld.GetWrappedWorldPosition(position + offset);
                        if (!IsObstacle(neighbourPos, canSwim)) {
                            allBlocked = false;
                            break;
                        }
                    }

                    if (allBlocked)
                        return true;

                }
            }

            return false;
        }
    }
}
