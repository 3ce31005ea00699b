using System.Collections.Concurrent;
using Eco.Core.Utils;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Services;
using Eco.Shared.Utils;
using Eco.World;
using Eco.World.Blocks;
using Eco.Core.Serialization;

namespace Eco.Simulation.WorldLayers
{
    /// <summary>
    /// Caches tree debris blocks by their X,Z position. Y value should equate to the Y value of the most recent tree debris in that position. 
    /// </summary>
    [Serialized]
    public class DebrisCache : IStorage
    {
        public IPersistent StorageHandle { get; set; }
        
        [Serialized]
        public ThreadSafeDictionary<Vector2i, int> Cache { get; private set; }

        /// <summary>
        /// The handler only enqueues positions; Flush applies them. A block changed several times
        /// is judged once, by its state at flush time.
        /// </summary>
        private readonly ConcurrentQueue<WrappedWorldPosition3i> changedBlockQueue = new();
        
        /// <summary>
        /// Used by deserialization, which can leave Cache null until Initialize runs.
        /// </summary>
        private DebrisCache(){}
        
        public DebrisCache(IPersistent storageHandle)
        {
            StorageHandle = storageHandle;
        }

        public void Initialize(Vector3i worldVoxelSize)
        {
            // Keeps a deserialized cache instead of replacing it.
            Cache ??= new ThreadSafeDictionary<Vector2i, int>();
            World.World.OnBlockChanged.Add(OnBlockChanged);
        }

        private void OnBlockChanged(WrappedWorldPosition3i worldPos)
        {
            // Add any changed block positions to a queue for further processing later.
            changedBlockQueue.Enqueue(worldPos);
        }

        public void Flush()
        {
            lock (Cache)
            {
                while (changedBlockQueue.TryDequeue(out var pos))
                {
                    var b = World.World.GetBlock(pos);
                    // The most recent debris in a column overwrites its Y. An entry is cleared
                    // only when the changed block sits at the stored Y, so with 40 stored, a
                    // change at Y 12 leaves it.
                    if (b.Is<TreeDebris>()) Cache[pos.XZ()] = pos.Y;
                    else if (Cache.TryGetValue(pos.XZ(), out var y) && y == pos.Y) Cache.Remove(pos.XZ());
                }
            }
        }
    }
}
