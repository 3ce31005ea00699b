namespace Eco.Core.Utils
{
    using System;
    using System.Collections.Concurrent;

    /// <summary>A dictionary that any thread may read and change; enumerating it while it changes is allowed.</summary>
    public class ThreadSafeDictionary<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
        /// <summary>Adds or replaces the value under the key.</summary>
        public void Add(TKey key, TValue value) => this[key] = value;

        /// <summary>The value under <paramref name="key"/>, first adding a new one when there is none.</summary>
        public TValue GetOrAdd(TKey key) => this.GetOrAdd(key, _ => Activator.CreateInstance<TValue>());

        /// <summary>Removes the entry under <paramref name="key"/>; false when there was none.</summary>
        public bool Remove(TKey key) => this.TryRemove(key, out _);
    }
}
