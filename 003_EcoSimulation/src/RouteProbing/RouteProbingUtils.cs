/*
 * Picks random reachable ground targets for entities and runs an A* search toward them. The start
 * is the nearest walkable ground, which must lie in a large region. Up to tryCount direction and
 * distance guesses look for walkable columns in the same region. If no full path is found, the
 * region is queued for recheck and a partial path to the last explored node is used.
 * RouteProperties bounds how far the chosen direction may turn from the origin direction.
 */
namespace Eco.Simulation.RouteProbing
{
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Vector2 = Eco.Shared.Math.Vector2;
    using Vector3 = System.Numerics.Vector3;

    public static class RouteProbingUtils
    {
        public static AStarSearch FindRandomGroundRoute(Vector3 facing, Vector3 groundPosition, float minRadius, float maxRadius, Vector2 originDirection, Vector2 targetDirection, RouteProperties routeProps = null, int tryCount = 10, int maxQueue = 1000, int maxSteps = 40, bool requireFlat = false)
        {
            if (routeProps == null)
                routeProps = new RouteProperties();

            // Get where the target entity currently is, and what region it's in.
            var startGroundPosition = RouteManager.NearestWalkableGroundPos((WrappedPosition3i)groundPosition.XYZi());
            var regionID = RouteRegions.GetRegion(startGroundPosition, 2);

            // If the target entity is somehow no longer walkable or not in region, do nothing.
            if (!startGroundPosition.IsValid || regionID == RouteRegions.SmallRegionID)
                return null;

            var randomDir        = targetDirection;
            var maxAngleChoice   = 0.78f;
            
            // A zero target direction leaves the angle at zero, so every try picks a fully random
            // heading.
            var degreeAngle      = targetDirection == Vector2.zero ? 0 : MathUtil.ClampDirectionAngleDeg(originDirection, targetDirection, maxAngleChoice);
            var minDirectionOffset = originDirection.Rotate(-degreeAngle);
            var minOrigDirOffset = minDirectionOffset;
            if (Math.Abs(degreeAngle) > 0)
                targetDirection = originDirection.Rotate(degreeAngle);

            var tryNum = 0;
            var targetGroundPositions = new List<WorldPosition3i>();

            while (!targetGroundPositions.Any() && tryNum < tryCount)
            {
                if (targetDirection == Vector2.zero)
                    randomDir = Vector2.up.Rotate(RandomUtil.Range(0, 360));
                else
                    MathUtil.ClampDirectionToOffsetDeg(out randomDir, out minOrigDirOffset, originDirection, targetDirection, minDirectionOffset, Math.Sign(degreeAngle), routeProps.MinDirectionOffsetDegrees, routeProps.MaxDirectionOffsetDegrees, tryNum, tryCount);

                // Later tries fall back to the minimum offset direction and the minimum radius.
                // With tryCount 10, tries 0–5 are random and tries 6–9 use the minimum, since
                // tryNum must exceed 5.0.
                var targetDir = tryNum > (tryCount / 2.0f) ? minOrigDirOffset : randomDir;
                var radius    = tryNum > (tryCount / 2.0f) ? minRadius : RandomUtil.Range(minRadius, maxRadius);
                // The radius is passed as the upper bound, so the distance is random again between
                // minRadius and it. It equals minRadius exactly once the fallback tries begin.
                targetGroundPositions = RouteManager.AllWalkablesYOneDir(targetDir, groundPosition, minRadius, radius, regionID, requireFlat);
                tryNum++;
            }

            if (!targetGroundPositions.Any())
                return null;
            
            return FindRouteUpdateRegions(facing, startGroundPosition, targetGroundPositions.First(), maxQueue, maxSteps, routeProps);
        }

        /// <summary>
        /// Returns the full path if the search found one. Otherwise it queues a region check and,
        /// if more than one ground node was explored, routes to the last entry of GroundNodes. It
        /// returns null when even that partial path is empty.
        /// </summary>
        private static AStarSearch FindRouteUpdateRegions(Vector3 facing, WorldPosition3i startGroundPosition, WorldPosition3i targetGroundPosition, int maxQueue = 1000, int maxSteps = 40, RouteProperties routeProps = null)
        {
            var foundRoute = new AStarSearch(facing, startGroundPosition, targetGroundPosition, maxQueue, maxSteps, routeProps, true);

            if (foundRoute.GroundPath.Count > 0)
                return foundRoute;

            RouteRegions.CheckRegionNeedsUpdate(foundRoute);

            if (foundRoute.GroundNodes.Count > 1)
            {
                var testTarget = foundRoute.GroundNodes.Last().Key;
                foundRoute.GetPathToGroundPos(testTarget);
                if (!foundRoute.GroundPath.Any())
                    return null;
                return foundRoute;
            }

            return null;
        }
    }

    public class RouteProperties
    {
        /// <summary>
        /// The defaults of 0 to 360 degrees allow any turn away from the origin direction.
        /// </summary>
        public float MinDirectionOffsetDegrees = 0;

        // Animals 360 degrees.
        public float MaxDirectionOffsetDegrees = 360;
        public int MaxTargetLocationHeightDelta = -1;

        public bool RotationBasedPath = true;
    }
}
