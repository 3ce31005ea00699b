namespace Eco.Shared.Networking
{
    using System.Collections.Generic;

    /// <summary>The net objects clients can address, by id.</summary>
    public class NetObjectManager
    {
        readonly Dictionary<int, INetObject> objects = new Dictionary<int, INetObject>();

        public static NetObjectManager Default { get; } = new NetObjectManager();

        /// <summary>Makes the object addressable under <paramref name="id"/>.</summary>
        public void Add(int id, INetObject obj) { lock (this.objects) this.objects[id] = obj; }

        public void Remove(int id) { lock (this.objects) this.objects.Remove(id); }

        /// <summary>The object under the id as <typeparamref name="T"/>; null when there is none or it is of another kind.</summary>
        public T GetObject<T>(int id) where T : class { lock (this.objects) return this.objects.TryGetValue(id, out var obj) ? obj as T : null; }
    }
}
