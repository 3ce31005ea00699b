/*
 * Stores walkable positions in a dictionary keyed by packed world position. Column queries around
 * a wrapped position probe its own Y first, then alternate above and below it. Wrapped positions
 * that cannot be packed count as not walkable.
 */
using System.Linq;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation.WorldLayers;
using Eco.Shared.Pathing;
using Eco.Core.Utils;
using Eco.World.Utils;
using Priority_Queue;
using Eco.Simulation.RouteProbing;
using System.Numerics;
using System.Collections.Generic;
using Eco.Simulation;
using Eco.World;
using Eco.Shared.Math.Wrapping;
using Eco.Shared.Serialization;


namespace Eco.Simulation.RouteProbing
{
    [SerializedAsEnumerable]
    public class RouteCache : RouteCache<RouteCacheData>
    {
        /// <summary>
        /// Returns each cached entry in the column within searchRange of pos.Y, in the order exact,
        /// +1, -1, +2, -2, so the default range gives at most five entries. The integer loop makes
        /// a range of 2.5 behave like 2. requireFlat keeps only entries whose data reports flat
        /// ground.
        /// </summary>
        public List<KeyValuePair<WorldPosition3i, RouteCacheData>> GetAllWalkablesInColumn(WrappedPosition3i pos, float searchRange = 2, bool requireFlat = false)
        {
            var result = new List<KeyValuePair<WorldPosition3i, RouteCacheData>>();

            void TryCache(WrappedPosition3i p)
            {
                if (p.TryPack(out var valid) && grid.TryGetValue(valid, out var value))
                    if (!requireFlat || value.IsFlatGround())
                        result.Add(new KeyValuePair<WorldPosition3i, RouteCacheData>(valid, value));
            }

            TryCache(pos);                  // include the surface (or exact Y)
            for (int i = 1; i <= searchRange; i++)
            {
                TryCache(pos.AddY(i));      // upward
                TryCache(pos.AddY(-i));     // downward
            }

            return result;
        }
    }

    [SerializedAsEnumerable]
    [ThreadSafe]
    public class RouteCache<T> : IEnumerable<KeyValuePair<WorldPosition3i, T>>, ISnapshotable<KeyValuePair<WorldPosition3i, T>>
    {
        /// <summary>
        /// Only walkable positions are keys, so the presence of a key is what makes a position
        /// walkable.
        /// </summary>
        protected Dictionary<WorldPosition3i, T> grid = new();

        internal bool IsWalkable(WrappedPosition3i pos) => pos.TryPack(out var valid) && grid.ContainsKey(valid);
        
        internal bool IsWalkable(WorldPosition3i pos) => grid.ContainsKey(pos);

        internal bool TryGetWalkable(WrappedPosition3i groundPos, out T value)
        {
            if (!groundPos.TryPack(out var valid))
            {
                value = default;
                return false;
            }
            return grid.TryGetValue(valid, out value);
        }
        internal bool TryGetWalkable(WorldPosition3i groundPos, out T value) => grid.TryGetValue(groundPos, out value);

        /// <summary>
        /// Uses the same probe order as GetAllWalkablesInColumn but stops at the first hit, and
        /// returns WorldPosition3i.Invalid when nothing lies in range.
        /// </summary>
        public WorldPosition3i GetClosestWalkable(WrappedPosition3i pos, float searchRange = 2)
        {
            // X and Z are packed with Y 0 so that each probe can add the absolute height; a height
            // that cannot be packed fails TryAddY and is skipped.
            var packedZX = WorldPosition3i.FromWrapped(pos.X, 0, pos.Z);

            // Check the exact surface first
            if (TryGetWalkableAt(pos.Y, out var result)) return result;

            // Then scan outward
            for (int i = 1; i <= searchRange; i++)
            {
                if (TryGetWalkableAt(pos.Y + i, out result)) return result;
                if (TryGetWalkableAt(pos.Y - i, out result)) return result;
            }

            bool TryGetWalkableAt(int y, out WorldPosition3i checkedPos)
            {
                return packedZX.TryAddY(y, out checkedPos) && grid.ContainsKey(checkedPos);
            }

            return WorldPosition3i.Invalid;
        }

        public IEnumerator<KeyValuePair<WorldPosition3i, T>> GetEnumerator() => grid.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => grid.GetEnumerator();
        /// <summary>
        /// Set-only, with reads going through TryGetWalkable; assigning overwrites an existing
        /// entry, unlike Add.
        /// </summary>
        public T this[WorldPosition3i pos] {
            set => grid[pos] = value;
        }

        public int Count => grid.Count;
        public IEnumerable<WorldPosition3i> Keys => grid.Keys;

        /// <summary>
        /// Throws when the key is already present, as Dictionary.Add does.
        /// </summary>
        public void Add(WorldPosition3i key, T value)
        {
            grid.Add(key, value);
        }

        /// <summary>
        /// Returns false if the position was not cached.
        /// </summary>
        public bool Remove(WorldPosition3i pos)
        {
            return grid.Remove(pos);
        }

        /// <summary>
        /// Returns a copy in a new array, so later changes to the cache do not show in it.
        /// </summary>
        public ICollection<KeyValuePair<WorldPosition3i, T>> Snapshot => grid.ToArray();
    }
}
