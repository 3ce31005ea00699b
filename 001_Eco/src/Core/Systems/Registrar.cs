namespace Eco.Core.Systems
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;
    using Eco.Shared.Networking;

    /// <summary>The objects of one type that the server keeps (settlements, elections, laws…), with callbacks for each added and removed.</summary>
    public class Registrar<T> : INetObject, IEnumerable<T> where T : class
    {
        readonly List<T> items = new List<T>();

        /// <summary>Raised with the registrar and the object after each add and remove.</summary>
        public RegistrarCallbacks Callbacks { get; } = new RegistrarCallbacks();

        public int Count { get { lock (this.items) return this.items.Count; } }

        public void Add(T item)
        {
            lock (this.items)
            {
                if (this.items.Contains(item)) return;
                this.items.Add(item);
            }
            this.Callbacks.OnAdd.Invoke(this, item);
        }

        public void Remove(T item)
        {
            lock (this.items) if (!this.items.Remove(item)) return;
            this.Callbacks.OnRemove.Invoke(this, item);
        }

        /// <summary>Takes every object out, without callbacks (for a fresh world).</summary>
        public void Clear() { lock (this.items) this.items.Clear(); }

        public IEnumerator<T> GetEnumerator() { lock (this.items) return this.items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
