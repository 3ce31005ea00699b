/*
 * Keeps one compact walkability record per grid cell for route finding: a region ID, a 16-bit
 * field of packed neighbor heights and a movement cost. Cells live in RouteManager.Obj.Grid and,
 * being structs, are copied out, changed and written back. Edits only mark cells dirty
 * (movementCost 255). PackConnectionsFromWorld and UpdateMovementCost run later, when a neighbor
 * query reaches a dirty cell through UpdateDataIfDirty. The neighbor methods turn the packed
 * heights into NeighborInfo entries, with costs from a precomputed table and NoNeighbor padding
 * where no move exists. The region setters and removal also keep RouteManager.Obj.RegionCount in
 * step.
 */
using System;
using System.Numerics;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Eco.Simulation.Agents;
using Eco.World;
using Eco.World.Blocks;

namespace Eco.Simulation.RouteProbing;

/// <summary>
/// Value type: every change must be stored back into the grid, or only a local copy is modified.
/// </summary>
[Serialized]
public struct RouteCacheData
{
    private static readonly Vector3i NorthEastDir = new(1, 0, 1);
    private static readonly Vector3i SouthEastDir = new(1, 0, -1);
    private static readonly Vector3i SouthWestDir = new(-1, 0, -1);
    private static readonly Vector3i NorthWestDir = new(-1, 0, 1);
    /// <summary>
    /// Cost of one diagonal step on level ground; water moves use it directly instead of the lookup
    /// table.
    /// </summary>
    private static readonly float DiagonalCost = (float)Math.Sqrt(2);
    /// <summary>
    /// Indexed as [diagonal 0 or 1, height code 0..4]; see BuildNeighborCostLookup.
    /// </summary>
    private static readonly float[,] NeighborCostLookup = BuildNeighborCostLookup();
    /// <summary>
    /// Placeholder for a missing move; callers skip entries whose Pos is invalid, as
    /// RemoveAndUnlink does.
    /// </summary>
    private static readonly NeighborInfo NoNeighbor = new() { Pos = WorldPosition3i.Invalid };

    /// <summary>
    /// Carries no [Serialized] attribute itself; the RegionID property carries it instead.
    /// </summary>
    private short _regionID;
    /// <summary>
    /// Bits 0-2, 3-5, 6-8 and 9-11 hold the north, east, south and west height codes; bits 12-15
    /// are the NE, SE, SW and NW flags.
    /// </summary>
    [Serialized] private short packedData;
    /// <summary>
    /// Extra cost for entering this cell; 255 means the cell is dirty and must be recomputed before
    /// its cost or connections are used.
    /// </summary>
    [Serialized] private byte movementCost;

    /// <summary>
    /// Bit offsets of each direction's field inside packedData.
    /// </summary>
    private const int NorthPos = 0;
    private const int EastPos = 3;
    private const int SouthPos = 6;
    private const int WestPos = 9;
    private const int NorthEastPos = 12;
    private const int SouthEastPos = 13;
    private const int SouthWestPos = 14;
    private const int NorthWestPos = 15;
    
    
    /// <summary>
    /// Masks for the four 3-bit height fields and the four 1-bit diagonal flags.
    /// </summary>
    private const ushort North = 0b_000_000_000_000_111;
    private const ushort East = 0b_000_000_000_111_000;
    private const ushort South = 0b_000_000_111_000_000;
    private const ushort West = 0b_000_111_000_000_000;
    private const ushort NorthEast = 0b_001_000_000_000_000;
    private const ushort SouthEast = 0b_010_000_000_000_000;
    private const ushort SouthWest = 0b_100_000_000_000_000;
    private const ushort NorthWest = 0b_1_000_000_000_000_000;
    /// <summary>
    /// All four cardinal codes equal 2 (same height) and all four diagonal flags are set.
    /// </summary>
    private const ushort Flat = 0b_1111_010_010_010_010;
    private const ushort DirMask = 0b_1111111111111111;

    /// <summary>
    /// Height code stored when no block connects in that direction; all three bits are set.
    /// </summary>
    private const int NoConnection = 0b111;
    /// <summary>
    /// Fixed cost given to road blocks.
    /// </summary>
    private const byte MaxMovementCost = 15;
    /// <summary>
    /// Added to any cell that is not fully flat ground.
    /// </summary>
    private const byte NearObstaclePenalty = 5;
    
    [Serialized]
    public short RegionID { readonly get => _regionID; private set => _regionID = value; }

    /// <summary>
    /// Row i is diagonal (0 or 1) and column j is the height code, with dy = j - 2. The cost is the
    /// 3D step length plus dy squared for climbs only, so descents carry no penalty.
    /// </summary>
    private static float[,] BuildNeighborCostLookup()
    {
        float[,] data = new float[2, 5];
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Examples: level cardinal (0,2) gives 1; level diagonal (1,2) gives about 1.414;
                // a climb of two (0,4) gives sqrt(5) + 4, about 6.24; a drop of two (0,0) gives
                // only about 2.24.
                data[i, j] = new Vector3(1, j - 2, i).Magnitude() + (float)Math.Pow(Math.Max(j - 2, 0), 2);
            }
        }

        return data;
    }

    /// <summary>
    /// Assigns a region to a cell, creating a walkable entry if none exists, and moves the cell's
    /// count from its old region to the new one.
    /// </summary>
    public static void SetRegionID(WorldPosition3i pos, short regionID)
    {
        if (RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
        {
            // When the region is unchanged, returning here keeps the count from being bumped
            // twice.
            if (data.RegionID == regionID)
            {
                return;
            }
            // The old region loses this cell; small regions are never counted.
            if (data.RegionID != RouteRegions.SmallRegionID && RouteManager.Obj.RegionCount.ContainsKey(data.RegionID))
                RouteManager.Obj.RegionCount[data.RegionID]--;
            data.RegionID = regionID;
            data.SetDirty();
            RouteManager.Obj.Grid[pos] = data;
        }
        else
        {
            // A default struct has movementCost 0, which reads as clean, so the new cell is marked
            // dirty explicitly.
            data = new RouteCacheData() { RegionID = regionID };
            data.SetDirty();
            RouteManager.Obj.Grid[pos] = data;
            // During a flood fill the neighbors are left alone. Otherwise all eight are marked
            // dirty so that their connections pick up the new cell.
            if (!RouteManager.CurrentlyFlooding)
            {
                pos.XZFullNeighbors(out var nPos, out var nePos, out var ePos, out var sePos, out var sPos, out var swPos, out var wPos, out var nwPos);

                // update my neighbors
                UpdateConnectionsFromWorld(nPos);
                UpdateConnectionsFromWorld(nePos);
                UpdateConnectionsFromWorld(ePos);
                UpdateConnectionsFromWorld(sePos);
                UpdateConnectionsFromWorld(sPos);
                UpdateConnectionsFromWorld(swPos);
                UpdateConnectionsFromWorld(wPos);
                UpdateConnectionsFromWorld(nwPos);
            }
        }

        // Small regions are never counted; any other region gains this cell.
        if (regionID != RouteRegions.SmallRegionID)
            RouteManager.Obj.RegionCount.AddOrUpdate(regionID, 1, (current, added) => (current + added));
    }

    /// <summary>
    /// Unlike SetRegionID, this does not decrement the cell's previous region count, and it
    /// increments through the indexer rather than AddOrUpdate.
    /// </summary>
    public static void SetRegionIDNoUpdate(WorldPosition3i pos, short regionID)
    {
        var grid = RouteManager.Obj.Grid;
        // If the cell is missing, data is default and a new cell is written. Neighbours are not
        // marked dirty here, unlike SetRegionID.
        RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data);
        data.RegionID = regionID;
        data.SetDirty();
        grid[pos] = data;
        if (regionID != RouteRegions.SmallRegionID)
            RouteManager.Obj.RegionCount[regionID]++;
    }

    /// <summary>
    /// Reuses movementCost as the dirty flag; the next UpdateDataIfDirty replaces it with a real
    /// cost.
    /// </summary>
    public void SetDirty()
    {
        this.movementCost = 255;
    }

    public bool IsDirty { get => this.movementCost == 255; }

    /// <summary>
    /// Recomputes a dirty cell and writes it back, so later grid reads see it clean; a clean cell
    /// is left untouched.
    /// </summary>
    public void UpdateDataIfDirty(WorldPosition3i pos)
    {
        if (this.IsDirty)
        {
            this.SetPositionData(pos);
            RouteManager.Obj.Grid[pos] = this;
        }
    }

    /// <summary>
    /// Order matters: UpdateMovementCost reads IsFlatGround, so packedData must be refreshed first.
    /// </summary>
    public void SetPositionData(WorldPosition3i pos)
    {
        this.packedData = PackConnectionsFromWorld(pos);
        this.UpdateMovementCost(pos);
    }

    /// <summary>
    /// Roads get the fixed cost and skip the rest. Otherwise the cost starts at 0. A plant in the
    /// block above that is under half grown adds (MoveThroughCost - 1) * 8. NearObstaclePenalty is
    /// added if the cell is not flat. Example: MoveThroughCost 2 on uneven ground gives 8 + 5 = 13.
    /// </summary>
    private void UpdateMovementCost(WorldPosition3i pos)
    {
        Block block = World.World.GetBlock((WrappedWorldPosition3i)pos);
        if (block.Is<Road>())
        {
            this.movementCost = MaxMovementCost;
            return;
        }
        this.movementCost = 0;
        // TryAddY fails when there is no block above, and then the plant check is skipped.
        if (pos.TryAddY(1, out WorldPosition3i above))
        {
            Plant plant = EcoSim.PlantSim.GetPlant(above);
            if (plant != null && plant.GrowthPercent < 0.5f)
            {
                this.movementCost = (byte)((plant.Species.MoveThroughCost - 1) * 8f);
            }
        }
        if (!this.IsFlatGround())
        {
            this.movementCost += NearObstaclePenalty;
        }
    }

    /// <summary>
    /// Neighbors are found through this cell's own connections, so they are dirtied before the cell
    /// leaves the grid. Only connected neighbors are marked, not all eight. Returns the result of
    /// Grid.Remove.
    /// </summary>
    public static bool RemoveAndUnlink(WorldPosition3i pos)
    {
        //get neighbors
        foreach (var neighbour in Neighbors(pos))
        {
            if (neighbour.Pos.IsValid)
                UpdateConnectionsFromWorld(neighbour.Pos);
        }
        // Unlike SetRegionID there is no SmallRegionID check here: any region with a count entry
        // is decremented.
        if (RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData oldData) && RouteManager.Obj.RegionCount.ContainsKey(oldData.RegionID))
            RouteManager.Obj.RegionCount[oldData.RegionID]--;
        return RouteManager.Obj.Grid.Remove(pos);
    }

    /// <summary>
    /// Each cardinal code is neighbor Y - pos Y + 2, so one block higher gives 3, level gives 2 and
    /// one lower gives 1. A diagonal flag is set only when both cardinals beside it have the same
    /// connected code and the diagonal block sits at that same height.
    /// </summary>
    static short PackConnectionsFromWorld(WorldPosition3i pos)
    {
        int GetConnectionData(WorldPosition3i x)
        {
            if (!x.IsValid) return NoConnection;
            return x.Y - pos.Y + 2;
        }
        int n = GetConnectionData(RouteManager.GetConnectedWorldBlock(pos, Vector3i.Forward));
        int e = GetConnectionData(RouteManager.GetConnectedWorldBlock(pos, Vector3i.Right));
        int s = GetConnectionData(RouteManager.GetConnectedWorldBlock(pos, Vector3i.Back));
        int w = GetConnectionData(RouteManager.GetConnectedWorldBlock(pos, Vector3i.Left));
        int ne = n == e && e != NoConnection && RouteManager.GetConnectedWorldBlock(pos, NorthEastDir).Y - pos.Y + 2 == e ? NorthEast : 0;
        int se = s == e && e != NoConnection && RouteManager.GetConnectedWorldBlock(pos, SouthEastDir).Y - pos.Y + 2 == e ? SouthEast : 0;
        int sw = s == w && w != NoConnection && RouteManager.GetConnectedWorldBlock(pos, SouthWestDir).Y - pos.Y + 2 == w ? SouthWest : 0;
        int nw = n == w && w != NoConnection && RouteManager.GetConnectedWorldBlock(pos, NorthWestDir).Y - pos.Y + 2 == w ? NorthWest : 0;
        // NW is bit 15, so the int can exceed short.MaxValue; unchecked wraps it into a negative
        // short instead of throwing.
        unchecked
        {
            return (short)(nw | sw | se | ne | (w << WestPos) | (s << SouthPos) | (e << EastPos) | n);
        }
    }

    /// <summary>
    /// Only marks the cell dirty; its connections are rebuilt later by UpdateDataIfDirty. Positions
    /// that are not walkable in the grid are ignored.
    /// </summary>
    public static void UpdateConnectionsFromWorld(WorldPosition3i pos)
    {
        if (!RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
            return;
        data.SetDirty();
        RouteManager.Obj.Grid[pos] = data;
    }

    /// <summary>
    /// Returns an empty array for a position that is not walkable, otherwise the eight entries of
    /// AllNeighbors.
    /// </summary>
    public static NeighborInfo[] Neighbors(WorldPosition3i pos)
    {
        if (!RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
            return Array.Empty<NeighborInfo>();
        return data.AllNeighbors(pos);
    }
    
    public static NeighborInfo[] NeighborsWithJumps(WorldPosition3i pos)
    {
        if (!RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
            return Array.Empty<NeighborInfo>();
        return data.AllNeighborsWithJumps(pos);
    }

    /// <summary>
    /// Yields eight entries in the order N, E, S, W, NE, SE, SW, NW. Each diagonal reuses the north
    /// or south height code, which is safe because its flag is only set when that code matches the
    /// east or west code.
    /// </summary>
    public NeighborInfo[] AllNeighbors(WorldPosition3i pos)
    {
        pos.XZFullNeighbors(out var nPos, out var nePos, out var ePos, out var sePos, out var sPos, out var swPos, out var wPos, out var nwPos);
        // Refreshes this cell and its grid entry, so the packedData read below is current.
        UpdateDataIfDirty(pos);
        GetBitsForDirections(this.packedData, out int nbits, out int ebits, out int sbits, out int wbits);
        NeighborInfo[] neighbors = new NeighborInfo[8]
        {
            nbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(nPos, nbits, 0),
            ebits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(ePos, ebits, 0),
            sbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(sPos, sbits, 0),
            wbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(wPos, wbits, 0),
            (this.packedData & NorthEast) == NorthEast ? AdjacentNeighborInfo(nePos, nbits, 1) : NoNeighbor,
            (this.packedData & SouthEast) == SouthEast ? AdjacentNeighborInfo(sePos, sbits, 1) : NoNeighbor,
            (this.packedData & SouthWest) == SouthWest ? AdjacentNeighborInfo(swPos, sbits, 1) : NoNeighbor,
            (this.packedData & NorthWest) == NorthWest ? AdjacentNeighborInfo(nwPos, nbits, 1) : NoNeighbor,
        };
        return neighbors;
    }
    
    /// <summary>
    /// Twelve entries: the eight of AllNeighbors, limited to level targets that are flat ground,
    /// then four jumps three cells to N, E, S and W. Jumps are offered only when this cell is flat
    /// ground.
    /// </summary>
    public NeighborInfo[] AllNeighborsWithJumps(WorldPosition3i pos)
    {
        pos.XZFullNeighbors(out var nPos, out var nePos, out var ePos, out var sePos, out var sPos, out var swPos, out var wPos, out var nwPos);
        pos.XZJumpNeighbors(out var n2Pos, out var e2Pos, out var s2Pos, out var w2Pos);
        UpdateDataIfDirty(pos);
        GetBitsForDirections(this.packedData, out int nbits, out int ebits, out int sbits, out int wbits);
        NeighborInfo[] neighbors = new NeighborInfo[12]
        {
            nbits == NoConnection ? NoNeighbor : AdjacentNeighborInfoFlatOnly(nPos, nbits, 0),
            ebits == NoConnection ? NoNeighbor : AdjacentNeighborInfoFlatOnly(ePos, ebits, 0),
            sbits == NoConnection ? NoNeighbor : AdjacentNeighborInfoFlatOnly(sPos, sbits, 0),
            wbits == NoConnection ? NoNeighbor : AdjacentNeighborInfoFlatOnly(wPos, wbits, 0),
            (this.packedData & NorthEast) == NorthEast ? AdjacentNeighborInfoFlatOnly(nePos, nbits, 1) : NoNeighbor,
            (this.packedData & SouthEast) == SouthEast ? AdjacentNeighborInfoFlatOnly(sePos, sbits, 1) : NoNeighbor,
            (this.packedData & SouthWest) == SouthWest ? AdjacentNeighborInfoFlatOnly(swPos, sbits, 1) : NoNeighbor,
            (this.packedData & NorthWest) == NorthWest ? AdjacentNeighborInfoFlatOnly(nwPos, nbits, 1) : NoNeighbor,
            this.IsFlatGround() ? AdjacentJumpInfo(pos, new Vector3i(0, 0, 3)) : NoNeighbor,
            this.IsFlatGround() ? AdjacentJumpInfo(pos, new Vector3i(3, 0, 0)) : NoNeighbor,
            this.IsFlatGround() ? AdjacentJumpInfo(pos, new Vector3i(0, 0, -3)) : NoNeighbor,
            this.IsFlatGround() ? AdjacentJumpInfo(pos, new Vector3i(-3, 0, 0)) : NoNeighbor,
        };
        return neighbors;
    }

    /// <summary>
    /// targetXZ is the neighbor at this cell's height, and yData - 2 shifts it to the connected
    /// block. The target is refreshed if dirty, so its cost is real and not 255. The cost is the
    /// table value plus the target's movementCost; for example, a level cardinal step onto a road
    /// costs 1 + 15 = 16.
    /// </summary>
    public static NeighborInfo AdjacentNeighborInfo(WorldPosition3i targetXZ, int yData, int diagonal)
    {
        if (!targetXZ.TryAddY(yData - 2, out WorldPosition3i pos))
            return NoNeighbor;
        if (!RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
            return NoNeighbor;
        data.UpdateDataIfDirty(pos);
        NeighborInfo info = default;
        info.Pos = pos;
        info.Cost = NeighborCostLookup[diagonal, yData] + data.movementCost;
        return info;
    }
    
    /// <summary>
    /// Accepts only level moves (code 2) onto cells that are flat ground themselves.
    /// </summary>
    public static NeighborInfo AdjacentNeighborInfoFlatOnly(WorldPosition3i targetXZ, int yData, int diagonal)
    {
        if (yData != 2) return NoNeighbor;
        if (!targetXZ.TryAddY(yData - 2, out WorldPosition3i pos))
            return NoNeighbor;
        if (!RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
            return NoNeighbor;
        data.UpdateDataIfDirty(pos);
        if (!data.IsFlatGround()) return NoNeighbor;
        NeighborInfo info = default;
        info.Pos = pos;
        info.Cost = NeighborCostLookup[diagonal, yData] + data.movementCost;
        return info;
    }
    
    /// <summary>
    /// dir spans three cells. The target must be exactly one block higher or lower, walkable and
    /// flat. It costs a fixed 5 plus its movementCost.
    /// </summary>
    public static NeighborInfo AdjacentJumpInfo(WorldPosition3i pos, Vector3i dir)
    {
        var target = RouteManager.GetConnectedWorldBlock(pos, dir);
        if (target == WorldPosition3i.Invalid) return NoNeighbor;
        if (Math.Abs(target.Y - pos.Y) != 1) return NoNeighbor;
        if (!RouteManager.Obj.Grid.TryGetWalkable(target, out RouteCacheData data))
            return NoNeighbor;
        data.UpdateDataIfDirty(target);
        if (!data.IsFlatGround()) return NoNeighbor;
        NeighborInfo info = default;
        info.Pos = target;
        info.Cost = 5 + data.movementCost;
        return info;
    }

    /// <summary>
    /// From a walkable cell, a neighbor whose max water height equals its Y is a swim move, and any
    /// other neighbor follows the walking rules. A cell that is not walkable but sits at the water
    /// surface gets eight entries of cost 1 or DiagonalCost. Each of those is valid only if its
    /// neighbor is at the water surface, at the top block height, or walkable. Any other position
    /// gets an empty array.
    /// </summary>
    public static NeighborInfo[] NeighborsIncludeWater(WorldPosition3i pos)
    {
        pos.XZFullNeighbors(out var nPos, out var nePos, out var ePos, out var sePos, out var sPos, out var swPos, out var wPos, out var nwPos);
        if (RouteManager.Obj.Grid.TryGetWalkable(pos, out RouteCacheData data))
        {
            // A dirty cell is refreshed first, so packedData and the cost are current.
            data.UpdateDataIfDirty(pos);
            GetBitsForDirections(data.packedData, out int nbits, out int ebits, out int sbits, out int wbits);
            // Swim moves cost this cell's movementCost plus 1, or plus DiagonalCost diagonally,
            // not the target's cost.
            var cost = data.movementCost;
            NeighborInfo[] neighbors = new NeighborInfo[8]
            {
                World.World.MaxWaterHeight[nPos] == nPos.Y ? new NeighborInfo { Pos = nPos, Cost = cost + 1 } :
                nbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(nPos, nbits, 0),
                World.World.MaxWaterHeight[ePos] == ePos.Y ? new NeighborInfo { Pos = ePos, Cost = cost + 1 } :
                ebits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(ePos, ebits, 0),
                World.World.MaxWaterHeight[sPos] == sPos.Y ? new NeighborInfo { Pos = sPos, Cost = cost + 1 } :
                sbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(sPos, sbits, 0),
                World.World.MaxWaterHeight[wPos] == wPos.Y ? new NeighborInfo { Pos = wPos, Cost = cost + 1 } :
                wbits == NoConnection ? NoNeighbor : AdjacentNeighborInfo(wPos, wbits, 0),
                World.World.MaxWaterHeight[nePos] == nePos.Y ? new NeighborInfo { Pos = nePos, Cost = cost + DiagonalCost } :
                (data.packedData & NorthEast) == NorthEast ? AdjacentNeighborInfo(nePos, nbits, 1) : NoNeighbor,
                World.World.MaxWaterHeight[sePos] == sePos.Y ? new NeighborInfo { Pos = sePos, Cost = cost + DiagonalCost } :
                (data.packedData & SouthEast) == SouthEast ? AdjacentNeighborInfo(sePos, sbits, 1) : NoNeighbor,
                World.World.MaxWaterHeight[swPos] == swPos.Y ? new NeighborInfo { Pos = swPos, Cost = cost + DiagonalCost } :
                (data.packedData & SouthWest) == SouthWest ? AdjacentNeighborInfo(swPos, sbits, 1) : NoNeighbor,
                World.World.MaxWaterHeight[nwPos] == nwPos.Y ? new NeighborInfo { Pos = nwPos, Cost = cost + DiagonalCost } :
                (data.packedData & NorthWest) == NorthWest ? AdjacentNeighborInfo(nwPos, nbits, 1) : NoNeighbor,
            };
            return neighbors;
        }
        else if (World.World.MaxWaterHeight[pos] == pos.Y)
        {
            NeighborInfo[] neighbors = new NeighborInfo[8]
            {
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[nPos] == nPos.Y || World.World.MaxYCache[nPos] == nPos.Y || RouteManager.Obj.Grid.IsWalkable(nPos)) ? nPos : WorldPosition3i.Invalid, Cost = 1 },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[ePos] == ePos.Y || World.World.MaxYCache[ePos] == ePos.Y || RouteManager.Obj.Grid.IsWalkable(ePos)) ? ePos : WorldPosition3i.Invalid, Cost = 1 },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[sPos] == sPos.Y || World.World.MaxYCache[sPos] == sPos.Y || RouteManager.Obj.Grid.IsWalkable(sPos)) ? sPos : WorldPosition3i.Invalid, Cost = 1 },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[wPos] == wPos.Y || World.World.MaxYCache[wPos] == wPos.Y || RouteManager.Obj.Grid.IsWalkable(wPos)) ? wPos : WorldPosition3i.Invalid, Cost = 1 },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[nePos] == nePos.Y || World.World.MaxYCache[nePos] == nePos.Y || RouteManager.Obj.Grid.IsWalkable(nePos)) ? nePos : WorldPosition3i.Invalid, Cost = DiagonalCost },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[sePos] == sePos.Y || World.World.MaxYCache[sePos] == sePos.Y || RouteManager.Obj.Grid.IsWalkable(sePos)) ? sePos : WorldPosition3i.Invalid, Cost = DiagonalCost },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[swPos] == swPos.Y || World.World.MaxYCache[swPos] == swPos.Y || RouteManager.Obj.Grid.IsWalkable(swPos)) ? swPos : WorldPosition3i.Invalid, Cost = DiagonalCost },
                new NeighborInfo { Pos = (World.World.MaxWaterHeight[nwPos] == nwPos.Y || World.World.MaxYCache[nwPos] == nwPos.Y || RouteManager.Obj.Grid.IsWalkable(nwPos)) ? nwPos : WorldPosition3i.Invalid, Cost = DiagonalCost },
            };
            return neighbors;
        }

        return Array.Empty<NeighborInfo>();
    }

    /// <summary>
    /// Extracts the four 3-bit cardinal codes; callers read the diagonal flags straight from
    /// packedData.
    /// </summary>
    public static void GetBitsForDirections(short packedData, out int nbits, out int ebits, out int sbits, out int wbits)
    {
        nbits = packedData & North; //0-3
        ebits = (packedData & East) >> EastPos; //3-6
        sbits = (packedData & South) >> SouthPos; //6-9
        wbits = (packedData & West) >> WestPos; //9-12
    }

    /// <summary>
    /// True only when packedData equals Flat exactly.
    /// </summary>
    public bool IsFlatGround() => (ushort)this.packedData == Flat;

    /// <summary>
    /// Positions not in the walkable grid count as not flat, and the stored packedData is read
    /// without refreshing a dirty cell.
    /// </summary>
    public static bool IsFlatGround(WorldPosition3i groundPos)
    {
        if (!RouteManager.Obj.Grid.TryGetWalkable(groundPos, out RouteCacheData data))
            return false;
        return data.IsFlatGround();
    }

    public override string ToString() => $"{this.RegionID}";
    
    /// <summary>
    /// Packs RegionID into the high 16 bits and packedData into the low 16. The ushort cast keeps a
    /// negative packedData from sign-extending into the region bits, and movementCost is dropped.
    /// Example: RegionID 3 with packedData Flat (0xF492) gives 0x3F492.
    /// </summary>
    public static explicit operator int(RouteCacheData data)
    {
        unchecked { return (data.RegionID << 16) + (ushort)data.packedData; }
    }

    /// <summary>
    /// Reverses the int conversion: the low 16 bits become packedData, and the arithmetic shift
    /// restores RegionID, negatives included. movementCost comes back as 0, so the cell reads as
    /// clean, not dirty.
    /// </summary>
    public static explicit operator RouteCacheData(int data)
    {
        unchecked { return new RouteCacheData { packedData = (short)data, RegionID = (short)(data >> 16) }; }
    }
}
