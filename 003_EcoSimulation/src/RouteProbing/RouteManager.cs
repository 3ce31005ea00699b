/*
 * Keeps a saved cache of walkable ground blocks, grouped by flood fill into numbered regions, and
 * keeps it current as the world changes. Block-change and plant-maturity events add positions to a
 * thread-safe set, and searches queue regions to recompute. Update, run periodically by the
 * plugin, drains both queues: it re-checks each changed position and the two blocks below it,
 * updates regions, and regenerates RouteToSeaMap at most hourly. Static helpers reach the single
 * instance through Singleton<RouteManager>.Obj and query Grid for nearby walkable positions.
 * Changes call MarkDirty so the storage manager saves the instance.
 */
using System.Linq;
using System.Text;

namespace Eco.Simulation.RouteProbing
{
    using Shared.Localization;
    using Core.Utils;
    using Shared.Utils;
    using Core.Plugins;
    using Core.Serialization;
    using Eco.Shared.Math;
    using Eco.Shared.Serialization;
    using Eco.Shared.Time;
    using Eco.Stats;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Eco.World;
    using Eco.World.Blocks;
    using Simulation.WorldLayers.Pushers;
    using Simulation.WorldLayers.Walls;

    [Serialized]
    public class RouteManager : Singleton<RouteManager>, ISimplePluginData
    {
        /// <summary>
        /// Not serialized; Update replaces it with FlowMapper.Generate output only while block
        /// updates are active and the hourly timer has passed.
        /// </summary>
        public static Array2D<WorldPosition3i> RouteToSeaMap;
        /// <summary>
        /// Maps each walkable ground position to its RouteCacheData, which carries the RegionID. It
        /// is null before the first build and after Clear, and the static helpers other than
        /// NearestWalkableGroundPos use it without a null check.
        /// </summary>
        [Serialized] public RouteCache Grid;
        [Serialized] private bool disabled;
        /// <summary>
        /// Region ID to count, shown as the number of large regions. Clear resets it to empty, and
        /// an empty dictionary makes the next Update rebuild the cache.
        /// </summary>
        [Serialized] [ThreadSafe] public Dictionary<short, int> RegionCount { get; private set; }

        /// <summary>
        /// Setting this to true also runs Clear, and while it is true Update skips the rebuild.
        /// </summary>
        internal static bool Disabled
        {
            get => Singleton<RouteManager>.Obj.disabled;
            set
            {
                Singleton<RouteManager>.Obj.disabled = value;
                if (Singleton<RouteManager>.Obj.disabled)
                    Clear();
            }
        }

        /// <summary>
        /// True only while InitRouteCache is flooding the world.
        /// </summary>
        public static bool CurrentlyFlooding { get; private set; }


        /// <summary>
        /// Starts at zero, so the first tick that processes block updates also generates the sea
        /// map.
        /// </summary>
        private static double nextSeaMapUpdateTime;

        /// <summary>
        /// InitRouteCache sets this to true for a quick build. A quick build neither creates the
        /// queues nor subscribes to events, so the next Update clears the cache and does a full
        /// rebuild.
        /// </summary>
        private bool                                  needsReScan;
        private ThreadSafeHashSet<WorldPosition3i>    blocksToUpdate;
        private ThreadSafeList<AStarSearch> regionsToUpdate;

        /// <summary>
        /// This checks only that the set exists, not that it holds anything. Once a full build has
        /// run, every Update ticks the timer even when nothing changed.
        /// </summary>
        public static bool                  NeedToUpdateBlocks => Singleton<RouteManager>.Obj.blocksToUpdate != null;
        private static PluginTickTimer<TickSample> tickTimer = new ("RouteManager");

        [Localized(true, false, "", false)]
        private class TickSample : ITickSample
        {
            public double TimeTotal { get; set; }
            public double BlockUpdateTime { get; set; }
            public double RegionUpdateTime { get; set; }
        }


        /// <summary>
        /// Wraps the raw coordinates into world space before queueing.
        /// </summary>
        private static void QueueBlockUpdate(Vector3i pos) => Singleton<RouteManager>.Obj.blocksToUpdate.Add(WorldPosition3i.FromWrapped(pos.X, pos.Y, pos.Z));
        public       static void QueueBlockUpdate(WrappedWorldPosition3i pos) => Singleton<RouteManager>.Obj.blocksToUpdate.Add((WorldPosition3i)pos);

        public static void QueueRegionForUpdate(AStarSearch searchContainingRegion) => Singleton<RouteManager>.Obj.regionsToUpdate.Add(searchContainingRegion);

        /// <summary>
        /// Rebuilds quickly if the grid or region counts are missing or the save predates 3.6, but
        /// only when the world has chunks. Because a quick build sets needsReScan, the first Update
        /// then clears and fully rebuilds. Any loaded grid has its queues recreated and every entry
        /// marked dirty.
        /// </summary>
        public void OnLoaded()
        {
            if (Grid == null || RegionCount == null || EcoSerializer.IsOlderVersion(3.6f))
                if (World.ChunksCount != 0)
                    InitRouteCache(true);
            
            if (Grid != null)
                ResetUpdateData();
        }

        private void ResetUpdateData()
        {
            blocksToUpdate = new ThreadSafeHashSet<WorldPosition3i>();
            regionsToUpdate = new ThreadSafeList<AStarSearch>();
            
            // Keys are copied to an array first because the loop writes entries back into Grid
            // while iterating.
            foreach (WorldPosition3i key in Grid.Keys.ToArray())
            {
                Grid.TryGetWalkable(key, out RouteCacheData val);
                val.SetDirty();
                Grid[key] = val;
            }
        }

        public static void SubscribeBlockUpdateEvents()
        {
            World.OnBlockChanged.Add(QueueBlockUpdate);
            PlantGrower.PlantBecomeMature.Add(QueueBlockUpdate);
        }

        public static void UnSubscribeBlockUpdateEvents()
        {
            World.OnBlockChanged.Remove(QueueBlockUpdate);
            PlantGrower.PlantBecomeMature.Remove(QueueBlockUpdate);
        }

        /// <summary>
        /// Unsubscribes first so no new positions are queued. It then sleeps in 1 ms steps until
        /// any running tick ends, because UpdateBlocks would fail if the queues became null
        /// mid-tick. Update calls this before BeginTick, so the wait cannot block on its own tick.
        /// </summary>
        internal static void Clear()
        {
            UnSubscribeBlockUpdateEvents();
            while (tickTimer.IsTicking)
                Thread.Sleep(1);

            Singleton<RouteManager>.Obj.blocksToUpdate = null;
            Singleton<RouteManager>.Obj.regionsToUpdate = null;
            Singleton<RouteManager>.Obj.Grid = null;
            // An empty dictionary, rather than null, lets the status text still run and makes the
            // next Update rebuild.
            Singleton<RouteManager>.Obj.RegionCount = new Dictionary<short, int>();
            Singleton<RouteManager>.Obj.MarkDirty();
        }

        public static WorldPosition3i NearestWalkablePathPosAbove(WrappedPosition3i pos, int searchRange = 2)
        {
            // Returns the feet position one block above the nearest ground, or Invalid when that
            // would pass the top of the world.
            return NearestWalkableGroundPos(pos, searchRange).TryAddY(1, out var walkableFeetPos) ? walkableFeetPos : WorldPosition3i.Invalid;
        }
        
        internal static WorldPosition3i NearestWalkableGroundPos(WrappedPosition3i pos, int searchRange = 2)
        {
            // Without a grid it falls back to the highest block in the column.
            return Singleton<RouteManager>.Obj.Grid?.GetClosestWalkable(pos, searchRange) ?? World.MaxYPos(WorldPosition3i.FromWrapped(pos.X, 0, pos.Z));
        }

        public static List<WorldPosition3i> AllWalkablesY(WrappedPosition3i pos, int searchRange = 2, short matchRegion = RouteRegions.AnyLargeRegion, bool requireFlat = false)
        {
            var walkables = new List<WorldPosition3i>();
            // Requires Grid to be non-null.
            foreach (var column in Singleton<RouteManager>.Obj.Grid.GetAllWalkablesInColumn(pos, searchRange, requireFlat))
            {
                // With the default AnyLargeRegion, only small-region entries are dropped. With a
                // specific ID, only entries of that region are kept. For example, matchRegion 5
                // keeps RegionID 5 and nothing else.
                if (matchRegion != RouteRegions.AnyLargeRegion || column.Value.RegionID == RouteRegions.SmallRegionID)
                    if (column.Value.RegionID != matchRegion)
                        continue;

                walkables.Add(column.Key);
            }

            return walkables;
        }

        public static List<WorldPosition3i> AllWalkablesYOneDir(Vector2 targetDir, System.Numerics.Vector3 position, float minRadius, float maxRadius, short matchRegion, bool requireFlat = false)
        {
            // Moves a random distance between minRadius and maxRadius along targetDir on the XZ
            // plane, then searches columns within range 2 of that point.
            var newPos = position + (targetDir * RandomUtil.Range(minRadius, maxRadius)).X_Z(0);
            return AllWalkablesY((WrappedPosition3i)newPos.XYZi(), 2, matchRegion, requireFlat);
        }
        
        public static WorldPosition3i NearestWalkableXYZ(WorldPosition3i pos, int searchRange = 2, short matchRegion = RouteRegions.AnyLargeRegion)
        {
            // Spirals outward over twice the search range, so the nearest matching column wins.
            // AnyRegion accepts small regions too, unlike AnyLargeRegion.
            foreach (var spiralPos in pos.SpiralOutXZIter(searchRange * 2))
            {
                foreach (var column in Singleton<RouteManager>.Obj.Grid.GetAllWalkablesInColumn((WrappedPosition3i)spiralPos, searchRange))
                {
                    if (matchRegion != RouteRegions.AnyRegion)
                        if (matchRegion != RouteRegions.AnyLargeRegion || column.Value.RegionID == RouteRegions.SmallRegionID)
                            if (column.Value.RegionID != matchRegion)
                                continue;

                    return column.Key;
                }
            }

            return WorldPosition3i.Invalid;
        }

        public static bool IsInWalkableRegionPathPos(WrappedPosition3i pathPos)
        {
            // A path position is the feet block, so the walkable ground one block below is looked
            // up, and small regions count as not walkable.
            return Singleton<RouteManager>.Obj.Grid.TryGetWalkable(pathPos + (WrappedPosition3i)Vector3i.Down, out var data) && data.RegionID != RouteRegions.SmallRegionID;
        }

        public void SetWalkable(WorldPosition3i pos)
        {
            // Marks the data dirty only when the cache actually changed.
            if (!RouteRegions.AddWalkableWithUnknownRegionID(pos))
                return;
            MarkDirty();
        }

        public void RemoveWalkable(WorldPosition3i pos)
        {
            if (!RouteCacheData.RemoveAndUnlink(pos))
                return;
            MarkDirty();
        }

        /// <summary>
        /// Scans every XZ column and starts a flood fill from its top block when that block is
        /// above the water, not yet cached and walkable. Each flood gets a new region ID. Up to
        /// MinimumRegionSize of its positions are recorded, and if the flood reached fewer than
        /// that, they are relabelled SmallRegionID. The quick variant uses the no-update setter and
        /// leaves the queues and event subscriptions alone.
        /// </summary>
        public static void InitRouteCache(bool quick = false)
        {
            CurrentlyFlooding             = true;
            Singleton<RouteManager>.Obj.Grid              = new RouteCache();
            Singleton<RouteManager>.Obj.RegionCount       = new Dictionary<short, int>();
            var region                                    = (short)0;
            var smallRegionCheck                          = new HashSet<WorldPosition3i>();

            Action<WorldPosition3i, short> fillFunction;
            if (quick)
                fillFunction = RouteCacheData.SetRegionIDNoUpdate;
            else
            {
                fillFunction = RouteCacheData.SetRegionID;
                Singleton<RouteManager>.Obj.ResetUpdateData();
                SubscribeBlockUpdateEvents();
            }

            Singleton<RouteManager>.Obj.needsReScan = quick;

            foreach (var worldXZ in WorldPosition3i.WorldXZIter())
            {
                // Skips columns whose top height cannot be added to the base position.
                if (!worldXZ.TryAddY(World.MaxYCache[worldXZ], out var startPos))
                    continue;

                if (World.MaxWaterHeight[startPos] <= startPos.Y && 
                    !Singleton<RouteManager>.Obj.Grid.IsWalkable(startPos) && WorldBlockIsWalkable((WrappedPosition3i)(Vector3i)startPos))
                {
                    region = RouteRegions.MakeNewRegion();
                    smallRegionCheck.Clear();
                    Flooding.FloodFill(startPos, Singleton<RouteManager>.Obj.Grid.IsWalkable,
                                       v =>
                                       { 
                                           fillFunction(v, region); 
                                           if (smallRegionCheck.Count < RouteRegions.MinimumRegionSize)
                                               smallRegionCheck.Add(v);
                                       });

                    if (smallRegionCheck.Count < RouteRegions.MinimumRegionSize)
                    {
                        foreach (var smallRegionPos in smallRegionCheck)
                            fillFunction(smallRegionPos, RouteRegions.SmallRegionID);
                    }
                }
            }

            // Drops the entry for the most recently created region if its count is zero, for
            // example after its cells were relabelled as small.
            if (Singleton<RouteManager>.Obj.RegionCount.Count > 0 && Singleton<RouteManager>.Obj.RegionCount[region] == 0)
                Singleton<RouteManager>.Obj.RegionCount.Remove(region);

            Singleton<RouteManager>.Obj.MarkDirty();
            CurrentlyFlooding = false;
        }

       /// <summary>
       /// Searches from two blocks above the given ground height down to two below for ground to
       /// step onto. With a source at y=10 and a neighbour ground at y=8, it checks 12, 11, 10 and
       /// 9 and returns 8, provided block 9 is neither occupied nor underwater. A step up to 12
       /// needs IsPassable headroom. A step to 11 needs 12 clear of occupancy and water and 13 not
       /// solid.
       /// </summary>
       public static WorldPosition3i GetWalkableWorldBlock(WrappedPosition3i pos)
        {
            pos = pos.AddY(2);
            
            var posBlock = World.GetBlock(pos);
            if(posBlock.Is<Solid>()) 
            {
                if (!IsPassable(pos))
                    return WorldPosition3i.Invalid;
                return (WorldPosition3i)pos;
            }
            
            pos = pos.DecrementY();
            
            var downBlock = World.GetBlock(pos);
            if (downBlock.Is<Solid>())
            {
                if (posBlock.Is<Occupied>() || posBlock.Is<UnderWater>() || World.GetBlock(pos.AddY(2)).Is<Solid>())
                    return WorldPosition3i.Invalid;
                return (WorldPosition3i)pos;
            }
            
            // If we don't have a solid block right under, check the next few blocks below for solid.
            // We wouldn't want to just straight up fall to the bottom of the map.

            var lastBlock = downBlock;

            for (var j = 0; j <= 2; j++)
            {
                pos = pos.DecrementY();

                var block = World.GetBlock(pos);
                if (block.Is<Solid>())
                {
                    // On the way down, the blocks above the hit were already found not solid, so
                    // only the block directly above is checked for occupancy or water.
                    if (lastBlock.Is<Occupied>() || lastBlock.Is<UnderWater>())
                        return WorldPosition3i.Invalid;
                    return (WorldPosition3i)pos;
                }
                
                lastBlock = block;
            }

            return WorldPosition3i.Invalid;
        }

        /// <summary>
        /// The target's own headroom is checked by GetWalkableWorldBlock. This also checks headroom
        /// above the source for upward steps. For a two-block step up from y=10, it rejects the
        /// move if y=14 or y=13 is solid. Level or downward moves skip the loop.
        /// </summary>
        public static WorldPosition3i GetConnectedWorldBlock(WorldPosition3i fromWalkable, Vector3i dir)
        {
            var fromPos             = (WrappedPosition3i)fromWalkable;
            var blockToWalkPosition = GetWalkableWorldBlock(fromPos + (WrappedPosition3i)dir);
            var yDelta              = blockToWalkPosition.Y - fromPos.Y;

            for (var i = yDelta; i > 0; i--)
            {
                if (World.GetBlock(fromPos.AddY(i + 2)).Is<Solid>())
                    return WorldPosition3i.Invalid;
            }

            return blockToWalkPosition;
        }

       // WorldBlock is valid && solid && has empty space above
        public static bool WorldBlockIsWalkable(WorldPosition3i pos)
        {
            return pos.IsValid && WorldBlockIsWalkable((WrappedPosition3i)pos);
        }
        public static bool WorldBlockIsWalkable(WrappedPosition3i pos)
        {
            return World.GetBlock(pos).Is<Solid>() && IsPassable(pos);
        }

        /// <summary>
        /// A ground block is passable when the block above is free of solids, occupants and water
        /// and the block two above is not solid, giving two blocks of headroom.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)] 
        private static bool IsPassable(WrappedPosition3i position)
        {
            var blockAbove1 = World.GetBlock(position.AddY(1));
            return !blockAbove1.Is<Solid>() && !blockAbove1.Is<Occupied>() && !blockAbove1.Is<UnderWater>() && !World.GetBlock(position.AddY(2)).Is<Solid>();
        }

        /// <summary>
        /// GetAndClear takes a snapshot, so positions queued during the tick wait for the next one.
        /// When a changed position becomes blocking, the two blocks below lose their headroom and
        /// are removed. Otherwise one of them may become walkable, and a block one below with a
        /// plant at the changed position is rechecked even if it is already cached. Finally the
        /// changed position itself is compared against its cached state.
        /// </summary>
        private void UpdateBlocks()
        {
            var toUpdate = blocksToUpdate.GetAndClear();
            
            foreach (var worldPos in toUpdate)
            {
                var isCurrentlyWalkable = Grid.IsWalkable(worldPos);
                var block = World.GetBlock((WrappedWorldPosition3i)worldPos);
                worldPos.TryAddY(-1, out var oneBelow);
                worldPos.TryAddY(-2, out var twoBelow);
                
                if (block.Is<Solid>() || block.Is<Occupied>() || block.Is<UnderWater>()) // Some blocks are walkable, but snow/zones really shouldn't be.
                {
                    if(Grid.IsWalkable(oneBelow))
                        RemoveWalkable(oneBelow);
                    if(Grid.IsWalkable(twoBelow))
                        RemoveWalkable(twoBelow);
                }
                else
                {
                    if ((!Grid.IsWalkable(oneBelow) || EcoSim.PlantSim.GetPlant(worldPos) != null) && WorldBlockIsWalkable(oneBelow))
                        SetWalkable(oneBelow);
                    else if (!Grid.IsWalkable(twoBelow) && WorldBlockIsWalkable(twoBelow))
                        SetWalkable(twoBelow);
                }

                var isNowWalkable = WorldBlockIsWalkable(worldPos);

                if (isNowWalkable && !isCurrentlyWalkable)
                    SetWalkable(worldPos);
                else if (isCurrentlyWalkable && !isNowWalkable)
                    RemoveWalkable(worldPos);
            }
        }

        /// <summary>
        /// Region changes run after the block updates in the same tick, so they see that tick's
        /// walkability.
        /// </summary>
        private void UpdateRegions()
        {
            foreach (var search in regionsToUpdate.GetAndClear())
                if (RouteRegions.UpdateRegion(search))
                    MarkDirty();
            
            if (RouteRegions.RemoveSmallRegions())
                MarkDirty();
        }

        /// <summary>
        /// The order matters: a pending rescan clears first, and the empty grid then triggers a
        /// full rebuild. That rebuild creates the queues, so block processing starts in the same
        /// call.
        /// </summary>
        internal void Update()
        {
            if (needsReScan)
                Clear();

            if (!Disabled)
            {
                if (Grid == null || Grid.Count == 0 || RegionCount.Count == 0)
                    InitRouteCache();
            }

            if (NeedToUpdateBlocks)
            {
                var sample = tickTimer.BeginTick();

                sample.BlockUpdateTime = TickTimeUtil.TimeSubprocess(UpdateBlocks);
                sample.RegionUpdateTime = TickTimeUtil.TimeSubprocess(UpdateRegions);

                if (TimeUtil.Seconds > nextSeaMapUpdateTime)
                {
                    RouteToSeaMap = FlowMapper.Generate();
                    nextSeaMapUpdateTime = TimeUtil.Seconds + 60 * 60; // Every 60 minutes.
                }

                tickTimer.EndTick();
            }
        }

        private void MarkDirty() => Singleton<StorageManager>.Obj.MarkDirty(this);

        public IPersistent StorageHandle { get; set; }

        public string GetDisplayText()
        {
            var sb = new StringBuilder();
            // RegionCount is read without a null check, which relies on OnLoaded, InitRouteCache
            // or Clear having set it.
            sb.AppendLine(Grid == null ? Localizer.DoStr("Uninitialized") : Localizer.Do($"{Grid.Count:n0} Walkable Blocks, {RegionCount.Count} Large Regions"));
            foreach (var kvp in RegionCount.ToArray())
                sb.AppendLine($"{kvp.Key,3} - {kvp.Value}"); // First Group is ID, second column is region size

            sb.AppendLine(tickTimer.ToString());
            return sb.ToString();
        }

        public override string ToString()       => Localizer.DoStr("Route Probing");
        public string GetStatus()               => Grid == null ? Localizer.DoStr("Waiting for World...") : Localizer.Do($"{Grid.Count:n0} Walkable Blocks, {RegionCount.Count} Large Regions");
        public string GetCategory()             => Localizer.DoStr("Dev");
        public void   OnCreate() { }
    }
}
