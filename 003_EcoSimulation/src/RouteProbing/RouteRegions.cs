using Eco.Shared.Math;
using Eco.Shared.Services;
using System.Numerics;
using Eco.Simulation.Agents.AI;
using Vector3i = Eco.Shared.Math.Vector3i;

namespace Eco.Simulation.RouteProbing
{
    /// <summary>
    /// Contains functions for easing the process of updating regions in both RouteCache and RouteManager as well as finding the largest region
    /// </summary>
    public static class RouteRegions
    {
        /// <summary>
        /// Represents the minimum number of walkable blocks needed to be a region
        /// </summary>
        public const int MinimumRegionSize = 150;
        /// <summary>
        /// Special ID denoting a space is not part of a large region
        /// </summary>
        public const short SmallRegionID = -1;
        /// <summary>
        /// Special ID denoting a space is only walkable by large creatures
        /// </summary>
        public const short AnyLargeRegion = -2;
        /// <summary>
        /// Special ID denoting a space is part of any region
        /// </summary>
        public const short AnyRegion = -3;

        /// <returns>The smallest region ID that is unused or has a count of zero in RouteManager.RegionCount</returns>
        internal static short MakeNewRegion()
        {
            // Picks the lowest ID that is missing from RegionCount or has a count of zero, so
            // emptied IDs get reused. For counts {0: 300, 1: 0}, this returns 1.
            short newRegionID = 0;
            while (RouteManager.Obj.RegionCount.TryGetValue(newRegionID , out int value) && value != 0)
            {
                newRegionID++;
            }
            // Adds the ID to RegionCount with a zero count. Until that count rises, another call
            // returns the same ID.
            RouteManager.Obj.RegionCount[newRegionID] = 0;
            return newRegionID;
        }

        /// <param name="a">First region</param>
        /// <param name="b">Second region</param>
        /// <returns>RegionID of the larger region</returns>
        public static short GetLargestRegion(short a, short b) => RouteManager.Obj.RegionCount[a] < RouteManager.Obj.RegionCount[b] ? b : a;

        /// <param name="pos">The position of an entity</param>
        /// <param name="searchRange">Search range from position</param>
        ///<returns>RegionID of the found known walkable space</returns>
        public static short GetRegion(Vector3 pos, int searchRange = 0) => GetRegion(pos.XYZi(), searchRange);
        /// <param name="pos">The position of an entity</param>
        /// <param name="searchRange">Search range from position</param>
        ///<returns>RegionID of the found known walkable space</returns>
        public static short GetRegion(Vector3i pos, int searchRange = 0) => WorldPosition3i.TryCreate(pos, out var worldPos) ? GetRegion(worldPos, searchRange) : SmallRegionID;
        /// <param name="pos">The position of an entity</param>
        /// <param name="searchRange">Search range from position</param>
        ///<returns>RegionID of the found known walkable space</returns>
        public static short GetRegion(WorldPosition3i pos, int searchRange = 0)
        {
            // A position already in the grid answers directly. The wider search runs only when
            // this lookup fails and searchRange is above zero.
            if (RouteManager.Obj.Grid.TryGetWalkable(pos, out var routeCache)) return routeCache.RegionID;

            if (searchRange > 0)
            {
                pos = RouteManager.NearestWalkableGroundPos(pos, searchRange);
                // NearestWalkableGroundPos can return an invalid position, so validity is checked
                // before the second lookup.
                if (pos.IsValid && RouteManager.Obj.Grid.TryGetWalkable(pos, out var nearestRouteCache)) return nearestRouteCache.RegionID;
            }
            return SmallRegionID;
        }
        ///<summary>Used to add walkable spaces to RouteCache outside of pathfinding and has the ability to update it if necessary.</summary>
        ///<param name="pos">The new walkable position</param>
        ///<returns>False if pos is already walkable</returns>
        public static bool AddWalkableWithUnknownRegionID(WorldPosition3i pos)
        {
            if (RouteManager.Obj.Grid.IsWalkable(pos)) return false;
            short RegionID = SmallRegionID;
            RouteCacheData.SetRegionID(pos, SmallRegionID); // Need at least small region ID so neighbor checks consider it walkable
            bool needsUpdate = false;
            // Adopts the first large region found among the neighbours. A second, different large
            // region keeps the larger of the two and forces a flood to merge them.
            foreach (var neighbor in RouteCacheData.Neighbors(pos))
            {
                var neighborPos = neighbor.Pos;
                if (!neighborPos.IsValid) continue;
                if (RouteManager.Obj.Grid.TryGetWalkable(neighborPos, out var routeCache))
                {
                    if (routeCache.RegionID != RegionID)
                    {
                        if (RegionID == SmallRegionID) RegionID = routeCache.RegionID;
                        else if (routeCache.RegionID == SmallRegionID) needsUpdate = true; // new position invalidates current region
                        else
                        {
                            RegionID = GetLargestRegion(RegionID, routeCache.RegionID);
                            needsUpdate = true; // new position links two existing regions
                        }
                    }
                    else if (RegionID == SmallRegionID) needsUpdate = true; // new position needs to be made part of a region
                }
                else needsUpdate = true; // new position is adjacent to an unknown area which may need updating
            }
            if (needsUpdate)
            {
                // A new ID is made only when no neighbour had a large region.
                if (RegionID == SmallRegionID) RegionID = MakeNewRegion();
                Flooding.FloodFill(pos, x => GetRegion(x) == RegionID, x => RouteCacheData.SetRegionID(x, RegionID));
            }
            else if (RegionID != SmallRegionID) RouteCacheData.SetRegionID(pos, RegionID);
            // Returns true even when pos is left as a small region.
            return true;
        }
        /// <param name="searchResult">The search representing the newly walkable region</param>
        /// <returns>True if added to the queue of regions to update</returns>
        public static bool CheckRegionNeedsUpdate(AStarSearch searchResult)
        {
            // if the search was cut short
            if (searchResult.QueueFull) return false;
            
            // if starting positon is no longer walkable or if region's new size doesn't match the stored size it needs to be updated
            if (!RouteManager.Obj.Grid.TryGetWalkable(searchResult.StartPosition, out var routeCache)) return false;

            var startRegionID = routeCache.RegionID;
            // A small start is promoted only above MinimumRegionSize, that is 151 or more ground
            // nodes. A large start is queued whenever its node count differs from the stored
            // count.
            if (startRegionID == SmallRegionID && searchResult.GroundNodes.Count > MinimumRegionSize) RouteManager.QueueRegionForUpdate(searchResult);
            else if (startRegionID != SmallRegionID && searchResult.GroundNodes.Count != RouteManager.Obj.RegionCount[startRegionID]) RouteManager.QueueRegionForUpdate(searchResult);
            else return false;
            return true;
        }

        ///<param name="searchContainingRegion">The search representing the new walkable region</param>
        ///<returns>True if the region needed to be updated</returns>
        public static bool UpdateRegion(AStarSearch searchContainingRegion)
        {
            // if the search was cut short
            if (searchContainingRegion.QueueFull) return false;

            // if starting positon is no longer walkable or if region's new size doesn't match the stored size it needs to be updated
            if (!RouteManager.Obj.Grid.TryGetWalkable(searchContainingRegion.StartPosition, out var routeCache)) return false;

            var startRegionID = routeCache.RegionID;
            if (startRegionID == SmallRegionID && searchContainingRegion.GroundNodes.Count > MinimumRegionSize)
            {
                // Reuses the ID of the largest region already inside the search, so a merge keeps
                // the bigger region's ID.
                startRegionID = GetLargestRegionID(searchContainingRegion.GroundNodes.Keys);
                if (startRegionID == SmallRegionID) startRegionID = MakeNewRegion(); // Edge case, because search starts can affect region after it updates
            }
            else if (startRegionID != SmallRegionID && searchContainingRegion.GroundNodes.Count != RouteManager.Obj.RegionCount[startRegionID])
            {
                // A large region that shrank is demoted below 150 nodes. Otherwise it gets a fresh
                // ID, because the old ID can still label cells outside this search. A region of
                // exactly 150 nodes keeps a new ID here.
                if (searchContainingRegion.GroundNodes.Count < MinimumRegionSize) startRegionID = SmallRegionID;
                else startRegionID = MakeNewRegion();
            }
            else return false;

            // Only the nodes this search reached are relabelled.
            foreach (var groundPos in searchContainingRegion.GroundNodes.Keys)
            {
                RouteCacheData.SetRegionID(groundPos, startRegionID);
            }
            return true;
        }
        /// <summary>
        /// Removes regions with a walkable size below MinimumRegionSize
        /// </summary>
        /// <returns>True if successfully removed something</returns>
        public static bool RemoveSmallRegions()
        {
            // IDs are collected first because RegionCount and Grid are changed later and cannot be
            // modified while being enumerated.
            var toRemove = new HashSet<short>();
            foreach (var entry in RouteManager.Obj.RegionCount)
            {
                if (entry.Value < MinimumRegionSize) toRemove.Add(entry.Key);
            }
            if (toRemove.Count > 0)
            {
                var toRemoveFromRouteCache = new List<WorldPosition3i>();
                // Positions are gathered before any change, since SetRegionID and RemoveAndUnlink
                // act on the grid being walked.
                foreach (var entry in RouteManager.Obj.Grid)
                {
                    if (toRemove.Contains(entry.Value.RegionID)) toRemoveFromRouteCache.Add(entry.Key);
                }
                foreach (var block in toRemoveFromRouteCache)
                {
                    // Cells that are still walkable stay cached as small regions. Cells that are
                    // no longer walkable leave the cache.
                    if (RouteManager.WorldBlockIsWalkable(block)) RouteCacheData.SetRegionID(block, SmallRegionID);
                    else RouteCacheData.RemoveAndUnlink(block);
                }
                foreach (short RegionID in toRemove)
                {
                    // A removed ID counts as free for MakeNewRegion.
                    RouteManager.Obj.RegionCount.Remove(RegionID);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the largest RegionID in the area
        /// </summary>
        /// <param name="area">Area to seach for largest known RegionID</param>
        /// <returns>Largest RegionID in the area(not counting small regions)</returns>
        static short GetLargestRegionID(IEnumerable<WorldPosition3i> area)
        {
            // SmallRegionID is returned when no large region is found. Because the
            // comparison is strictly greater than zero, regions with a zero count are never
            // chosen.
            short largestRegionID = SmallRegionID;
            int largestCount = 0;
            foreach (var pos in area)
            {
                if (RouteManager.Obj.Grid.TryGetWalkable(pos, out var routeCache) && routeCache.RegionID != RouteRegions.SmallRegionID
                    && RouteManager.Obj.RegionCount[routeCache.RegionID] > largestCount)
                {
                    largestRegionID = routeCache.RegionID;
                    largestCount = RouteManager.Obj.RegionCount[routeCache.RegionID];
                }
            }
            return largestRegionID;
        }
    }
}
