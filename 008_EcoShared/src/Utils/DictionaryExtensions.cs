namespace Eco.Shared.Utils
{
    using System;
    using System.Collections.Generic;

    public static class DictionaryExtensions
    {
        /// <summary>The value under the key, or the type's default when there is none.</summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) =>
            dictionary.TryGetValue(key, out var value) ? value : default;

        /// <summary>The value under the key; when there is none, one is created and added.</summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (!dictionary.TryGetValue(key, out var value)) dictionary.Add(key, value = create());
            return value;
        }
    }
}
