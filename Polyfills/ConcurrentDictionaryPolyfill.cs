namespace System.Collections.Concurrent
{
    /// <summary>Members of newer .NET that net48 lacks, compiled into each net48 project.</summary>
    internal static class ConcurrentDictionaryPolyfill
    {
        /// <summary>Removes the key's entry, giving its value; false when there was none.</summary>
        public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, out TValue value) => dictionary.TryRemove(key, out value);
    }
}
