namespace Eco.Core.Utils
{
    using System.Collections.Concurrent;

    /// <summary>A dictionary that any thread may read and change.</summary>
    public class ThreadSafeDictionary<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
        /// <summary>Adds or replaces the value under the key.</summary>
        public void Add(TKey key, TValue value) => this[key] = value;
    }
}
