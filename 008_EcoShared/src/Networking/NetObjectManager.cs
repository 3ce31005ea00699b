namespace Eco.Shared.Networking
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Math;
    using Vector2 = Eco.Shared.Math.Vector2;
    using Vector3 = System.Numerics.Vector3;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>The net objects clients can address, by id; the net objects in the world, found by place; and the moves to tell clients about.</summary>
    public class NetObjectManager
    {
        readonly Dictionary<int, INetObject> objects = new Dictionary<int, INetObject>();
        readonly ConcurrentDictionary<INetObjectPosition, byte> placed = new ConcurrentDictionary<INetObjectPosition, byte>();

        public static NetObjectManager Default { get; } = new NetObjectManager();

        /// <summary>Raised with each object whose move clients should see.</summary>
        public event Action<INetObject> ObjectMoved;

        /// <summary>Makes the object addressable under <paramref name="id"/>.</summary>
        public void Add(int id, INetObject obj) { lock (this.objects) this.objects[id] = obj; }

        public void Remove(int id) { lock (this.objects) this.objects.Remove(id); }

        /// <summary>The object under the id as <typeparamref name="T"/>; null when there is none or it is of another kind.</summary>
        public T GetObject<T>(int id) where T : class { lock (this.objects) return this.objects.TryGetValue(id, out var obj) ? obj as T : null; }

        /// <summary>Makes the object found by its place.</summary>
        public void Add(INetObjectPosition obj) => this.placed.TryAdd(obj, 0);

        public void Remove(INetObjectPosition obj) => this.placed.TryRemove(obj, out _);

        /// <summary>The objects within <paramref name="radius"/> of <paramref name="position"/>, across the world's wrap.</summary>
        public IEnumerable<INetObjectPosition> GetObjectsWithin(Vector3 position, float radius) =>
            this.placed.Keys.Where(o => VoxelWorld.WrappedDistanceSq(o.Position, position) <= radius * radius);

        /// <summary>The objects of type <typeparamref name="T"/> whose column lies within <paramref name="radius"/> of <paramref name="column"/>.</summary>
        public IEnumerable<T> GetObjectsWithin<T>(Vector2 column, float radius) =>
            this.placed.Keys.Where(o => VoxelWorld.WrappedDistanceSq(o.Position.WithY(0), column.X_Z()) <= radius * radius).OfType<T>();

        public void OnObjectMoved(INetObject obj) => this.ObjectMoved?.Invoke(obj);
    }
}
