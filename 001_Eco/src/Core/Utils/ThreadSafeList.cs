namespace Eco.Core.Utils
{
    using System.Collections.Generic;

    /// <summary>A list that may be filled from any thread and emptied at once by its reader.</summary>
    public class ThreadSafeList<T>
    {
        List<T> items = new List<T>();
        readonly object sync = new object();

        public void Add(T item) { lock (this.sync) this.items.Add(item); }

        /// <summary>Takes every item out of the list and returns them in the order they were added.</summary>
        public List<T> GetAndClear()
        {
            lock (this.sync)
            {
                var taken = this.items;
                this.items = new List<T>();
                return taken;
            }
        }
    }
}
