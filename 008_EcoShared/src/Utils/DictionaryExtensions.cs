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

        /// <summary>Sets the value under the key to <paramref name="update"/> of the one there (the type's default when there is none).</summary>
        public static TValue GetOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue, TValue> update) =>
            dictionary[key] = update(dictionary.GetOrDefault(key));

        /// <summary>Adds <paramref name="value"/> to the list under the key, made when there is none.</summary>
        public static void AddToList<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value)
        {
            var list = dictionary.GetOrAdd(key, () => new List<TValue>());
            lock (list) list.Add(value);
        }

        /// <summary>Adds <paramref name="value"/> under the key, or, when the key is there, stores <paramref name="update"/> of the old and the given value.</summary>
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value, Func<TValue, TValue, TValue> update) =>
            dictionary[key] = dictionary.TryGetValue(key, out var current) ? update(current, value) : value;

        /// <summary>Lets a key-value pair be taken apart into its key and value, as newer frameworks allow.</summary>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
