namespace Eco.Shared.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtensions
    {
        /// <summary>The items that are not null.</summary>
        public static IEnumerable<T> NonNull<T>(this IEnumerable<T> items) where T : class => items.Where(item => item != null);

        /// <summary>The items as one comma-separated text.</summary>
        public static string TextList<T>(this IEnumerable<T> items, string separator = ", ") => string.Join(separator, items);

        /// <summary>The item at <paramref name="index"/>, or the default when the list is shorter.</summary>
        public static T IndexOrDefault<T>(this IReadOnlyList<T> list, int index) => index >= 0 && index < list.Count ? list[index] : default;

        /// <summary>Adds the item unless an equal one is in the list already; true if it was added.</summary>
        public static bool AddUnique<T>(this List<T> list, T item)
        {
            if (list.Contains(item)) return false;
            list.Add(item);
            return true;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
