/*
 * Keeps an index of blocks that carry a PolluteGround amount, grouped first by column (XZ), then
 * by amount, then by the set of Y heights holding that amount. Block-change events only enqueue
 * positions. DoCacheUpdate later drains that queue and reads each block's current state. It either
 * adds the height under the block's amount or removes the height from every amount in the column,
 * pruning sets and columns that become empty. Initialize must run before updates so that the cache
 * exists and the change handler is registered.
 */
namespace Eco.Simulation.WorldLayers
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Core.Serialization;
    using Core.Utils;
    using Layers;
    using Shared.Math;
    using Shared.Serialization;
    using Shared.Utils;
    using World;
    using World.Blocks;

    public class TailingsContainer
    {
        public float TailingsCount;
        public Vector3i Position;
        public TailingsContainer() {}

        public TailingsContainer(Vector3i pos)
        {
            Position = pos;
        }
    }

    [Serialized]
    public class TailingsCache : IStorage, ISerializable
    {
        public IPersistent StorageHandle { get; set; }

        /// <summary>
        /// Maps a column (x,z) to a PolluteGround amount, and that amount to the Y heights holding
        /// it. Of the data members, only this one is marked for serialization.
        /// </summary>
        [Serialized]
        public ThreadSafeDictionary<Vector2i, ThreadSafeDictionary<float, ThreadSafeHashSet<int>>> Cache { get; private set; }

        public ConcurrentDictionary<int, TailingsContainer> TailingsContainers { get; private set; } = new();

        /// <summary>
        /// OnBlockChanged fills this queue and DoCacheUpdate drains it, so the block-change handler
        /// stays cheap and the cache work runs on whichever thread calls the update.
        /// </summary>
        private ConcurrentQueue<WrappedWorldPosition3i> changedBlockQueue = new ConcurrentQueue<WrappedWorldPosition3i>();
        
        private TailingsCache() {}

        public TailingsCache(IPersistent storageHandle)
        {
            this.StorageHandle = storageHandle;
        }

        public void Initialize(Vector3i worldVoxelSize)
        {
            // A Cache that already exists, for example after deserialization, is kept; a new one
            // is created only when none is present.
            if (Cache == null)
            {
                Cache = new ThreadSafeDictionary<Vector2i, ThreadSafeDictionary<float, ThreadSafeHashSet<int>>>();
            }
            World.OnBlockChanged.Add(OnBlockChanged);
        }

        private void OnBlockChanged(WrappedWorldPosition3i worldPos)
        {
            this.changedBlockQueue.Enqueue(worldPos);
        }

        public void DoCacheUpdate(CancellationToken token)
        {
            while (true)
            {
                // Stops on cancellation or once the queue is empty; any positions left over stay
                // queued for the next call.
                if (token.IsCancellationRequested || !changedBlockQueue.TryDequeue(out WrappedWorldPosition3i pos)) break;

                Block changedBlock = World.GetBlock(pos);

                if (changedBlock.Is<PolluteGround>())
                {
                    ThreadSafeHashSet<int> posSet = this.Cache.GetOrAdd(pos.XZ()).GetOrAdd(changedBlock.Get<PolluteGround>().Amount);
                    posSet.Add(pos.Y);
                }
                else
                {
                    // A block without PolluteGround removes its height from every amount in its
                    // column, because the amount it had before is not known here.
                    if (Cache.TryGetValue(pos.XZ(), out ThreadSafeDictionary<float, ThreadSafeHashSet<int>> posDictionary))
                    {
                        foreach (var kvp in posDictionary)
                        {
                            float amount = kvp.Key;
                            ThreadSafeHashSet<int> posSet = kvp.Value;

                            //Remove it from this set
                            posSet.Remove(pos.Y);
                            //If that was the last position, remove the entire set of positions
                            if (posSet.Count == 0)
                            {
                                posDictionary.Remove(amount);
                                //If that was the last set, remove this entire Vec2i coordinate
                                if (posDictionary.Count == 0)
                                {
                                    Cache.Remove(pos.XZ());
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
