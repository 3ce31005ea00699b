namespace Eco.Core.Utils
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;

    /// <summary>A list that may be filled from any thread and emptied at once by its reader; enumerating it walks a snapshot.</summary>
    public class ThreadSafeList<T> : IEnumerable<T>
    {
        List<T> items = new List<T>();

        public int Count { get { lock (this) return this.items.Count; } }

        public void Add(T item) { lock (this) this.items.Add(item); }
        public bool Remove(T item) { lock (this) return this.items.Remove(item); }
        public bool Contains(T item) { lock (this) return this.items.Contains(item); }

        /// <summary>Takes every item out of the list in one step and returns them in the order they were added.</summary>
        public ImmutableList<T> GetAndClear()
        {
            lock (this)
            {
                var all = this.items.ToImmutableList();
                this.items = new List<T>();
                return all;
            }
        }

        public IEnumerator<T> GetEnumerator() { lock (this) return this.items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
