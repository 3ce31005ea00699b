namespace Eco.Core.Utils
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>A set that may be read and changed from any thread; enumeration goes over a copy.</summary>
    public class ThreadSafeHashSet<T> : IEnumerable<T>
    {
        readonly HashSet<T> items = new HashSet<T>();

        public int Count { get { lock (this.items) return this.items.Count; } }

        public bool Add(T item) { lock (this.items) return this.items.Add(item); }

        public bool Remove(T item) { lock (this.items) return this.items.Remove(item); }

        /// <summary>Takes every item out of the set and returns them.</summary>
        public HashSet<T> GetAndClear()
        {
            lock (this.items)
            {
                var taken = new HashSet<T>(this.items);
                this.items.Clear();
                return taken;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            T[] copy;
            lock (this.items)
            {
                copy = new T[this.items.Count];
                this.items.CopyTo(copy);
            }
            return ((IEnumerable<T>)copy).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
