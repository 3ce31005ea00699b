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

    /// <summary>The net objects in the world, found by place, and the moves to tell clients about.</summary>
    public class NetObjectManager
    {
        readonly ConcurrentDictionary<INetObjectPosition, byte> objects = new ConcurrentDictionary<INetObjectPosition, byte>();

        public static NetObjectManager Default { get; } = new NetObjectManager();

        /// <summary>Raised with each object whose move clients should see.</summary>
        public event Action<INetObject> ObjectMoved;

        public void Add(INetObjectPosition obj) => this.objects.TryAdd(obj, 0);

        public void Remove(INetObjectPosition obj) => this.objects.TryRemove(obj, out _);

        /// <summary>The objects within <paramref name="radius"/> of <paramref name="position"/>, across the world's wrap.</summary>
        public IEnumerable<INetObjectPosition> GetObjectsWithin(Vector3 position, float radius) =>
            this.objects.Keys.Where(o => VoxelWorld.WrappedDistanceSq(o.Position, position) <= radius * radius);

        /// <summary>The objects of type <typeparamref name="T"/> whose column lies within <paramref name="radius"/> of <paramref name="column"/>.</summary>
        public IEnumerable<T> GetObjectsWithin<T>(Vector2 column, float radius) =>
            this.GetObjectsWithin(column.X_Z(), float.MaxValue).Where(o => VoxelWorld.WrappedDistanceSq(o.Position.WithY(0), column.X_Z()) <= radius * radius).OfType<T>();

        public void OnObjectMoved(INetObject obj) => this.ObjectMoved?.Invoke(obj);
    }
}
