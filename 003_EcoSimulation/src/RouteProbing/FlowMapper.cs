/*
 * Builds a per-column map that leads each land column toward a large body of water, and follows
 * that map to make a walking route. Generate works in three passes. First it flood-fills
 * underwater columns into numbered bodies and seeds the shore of big sea-level bodies. Next it
 * spreads over walkable surface neighbors, keeping the cheapest climb-weighted cost per column and
 * recording the next waypoint. Last it fills unreached dry columns from nearby ones.
 * GetRouteToWater follows RouteManager.RouteToSeaMap hop by hop.
 */
using System;
using System.Collections.Generic;
using Eco.Core.Utils;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Pathing;
using Eco.Simulation.WorldLayers;
using Eco.Simulation;
using Eco.World.Utils;
using Eco.World;
using Eco.Shared.Math.Wrapping;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Priority_Queue;

namespace Eco.Simulation.RouteProbing 
{
    public static class FlowMapper
    {
        public static Array2D<WorldPosition3i> Generate()
        {
            // result holds, per column, the next waypoint toward water, or default where none was
            // found; fluxMap holds the accumulated cost, with 0 meaning not yet reached and -1
            // marking a water column.
            var result = new Array2D<WorldPosition3i>(World.World.MaxWaterHeight.Size);
            var fluxMap = new Array2D<float>(World.World.MaxWaterHeight.Size);
            var explored = new HashSet<WorldPosition3i>();
            var frontier = new HashSet<WorldPosition3i>();
            
            int seaLevel;
            {
                int waterBodyNumber = 1;
                const int minWaterBodySize = 100;
                var newWater = new HashSet<WorldPosition3i>();
                seaLevel = (int)WorldLayerManager.Obj.ClimateSim.State.SeaLevel;
                var waterBodyMap = new Array2D<int>(World.World.MaxWaterHeight.Size);

                foreach (var wp in WorldPosition3i.WorldXZIter(0))
                {
                    // A column that already carries a body number was reached by an earlier fill,
                    // so each connected underwater region is filled once.
                    if (waterBodyMap[wp] == 0 && World.World.IsUnderwater(wp))
                    {
                        newWater.Clear();
                        Flooding.FloodFill(wp.X_Z(World.World.GetTopSolidBlockY(((Vector3i)wp).XZ)), v => waterBodyMap[v] != 0 || !World.World.IsUnderwater(v), v =>
                        {
                            waterBodyMap[v] = waterBodyNumber;
                            newWater.Add(v);
                        });
                        waterBodyNumber++;

                        // Only bodies of more than 100 columns become targets; smaller ponds get
                        // no result entry and attract no routes.
                        if (newWater.Count > minWaterBodySize)
                        {
                            foreach (var waterPos in newWater)
                            {
                                var y = World.World.MaxWaterHeight[waterPos];
                                // A water column targets itself at its water height, so it maps to
                                // itself.
                                result[waterPos] = waterPos.X_Z(y);
                                fluxMap[waterPos] = -1;

                                if (y == seaLevel)
                                    foreach (var neigh in waterPos.XZNeighbors())
                                    {
                                        var neighY = World.World.MaxWaterHeight[neigh];
                                        if (neighY == 0)
                                        {
                                            // yM is how far the dry neighbor's top rises above the
                                            // water. A top two blocks up gives yM 2 and is
                                            // skipped, while one block up gives a starting cost of
                                            // 2.
                                            var yM = World.World.MaxYCache[neigh] - World.World.MaxWaterHeight[waterPos];
                                            if (yM <= 1)
                                            {
                                                var neighPos = neigh.X_Z(World.World.MaxYCache[neigh]);
                                                fluxMap[neighPos] = 1 + yM;
                                                frontier.Add(neighPos);
                                                result[neigh] = result[waterPos];
                                            }
                                        }
                                        else if (neighY == seaLevel + 1)
                                            explored.Add(neigh.X_Z(neighY));
                                    }
                            }
                        }
                    }
                }
            }
            while (frontier.Count > 0)
            {
                var t = explored;
                explored = frontier;
                frontier = t;
                // The sets are swapped each round, so only columns improved in the previous round
                // are expanded.
                frontier.Clear();
                foreach (var wp in explored)
                {
                    var flux = fluxMap[wp];
                    foreach (var neigh in RouteCacheData.Neighbors(wp))
                    {
                        var pos = neigh.Pos;
                        if (pos.IsValid && wp.Y == World.World.MaxYCache[wp])
                        {

                            var other = fluxMap[pos];
                            var yc = Mathf.Max(0, pos.Y - wp.Y);
                            // Climbing is punished steeply: stepping up 2 blocks adds 1 + 32 = 33,
                            // while a level or downward step adds 1.
                            var newFlux = flux + 1 + MathF.Pow(yc, 5);

                            // Unreached columns, or ones reached at a higher cost, are updated and
                            // expanded next round, so the loop ends once no cost improves.
                            if (other == 0 || other > newFlux)
                            {
                                fluxMap[pos] = newFlux;
                                frontier.Add(pos);
                                var currentTarget = result[wp];
                                // A neighbor at the same height as wp's target reuses that target,
                                // so a level run collapses into one waypoint; otherwise wp itself
                                // becomes the next waypoint.
                                if (currentTarget.Y == pos.Y)
                                    result[pos] = result[wp];
                                else
                                result[pos] = wp;
                            }
                        }
                    }
                }
                
            }

            foreach (var wp in WorldPosition3i.WorldXZIter(0))
            {
                var data = result[wp];
                // Dry columns that were never reached borrow the first target found in a spiral
                // around them.
                if (data == default && !World.World.IsUnderwater(wp))
                    foreach (var p in wp.SpiralOutXZIter(3))
                    {
                        var sea = result[p];
                        if (sea != default)
                        {
                            result[wp] = result[p];
                            break;
                        }
                    }
            }
            return result;
        }

        public static Route GetRouteToWater(TraversalData traversal, System.Numerics.Vector3 facing, System.Numerics.Vector3 start, float speed)
        {
            var path = new List<System.Numerics.Vector3>();
            if (WorldPosition3i.TryCreate(start, out var startPos))
            {
                path.Add(start);
                // At most 10 hops are followed, which also bounds the loop if the map cycles.
                for (int i = 0; i < 10; ++i)
                {
                    var nextPos = RouteManager.RouteToSeaMap[startPos];
                    // Stops at a column that maps to itself, such as a water column, or at one
                    // with no entry.
                    if (nextPos == startPos || nextPos == default)
                        break;
                    startPos = nextPos;
                    path.Add((System.Numerics.Vector3)startPos);
                }
            }

            // If start cannot be made into a world position, the route is built from an empty
            // path.
            return RouteFactory.Create(traversal, facing, path, false);
        }
    }
}
