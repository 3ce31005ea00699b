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

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }

        /// <summary>Calls <paramref name="action"/> with each item and its position.</summary>
        public static void ForEachIndex<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in items) action(item, index++);
        }

        /// <summary>The items without those equal to the item just before them.</summary>
        public static IEnumerable<T> IgnoreRepeats<T>(this IEnumerable<T> items)
        {
            var first = true;
            var last = default(T);
            foreach (var item in items)
            {
                if (first || !EqualityComparer<T>.Default.Equals(item, last)) yield return item;
                first = false;
                last = item;
            }
        }

        /// <summary>The item at <paramref name="index"/>, or the last one when the index lies outside the list.</summary>
        public static T GetAtIndexOrLast<T>(this IList<T> items, int index) => items[index < 0 || index >= items.Count ? items.Count - 1 : index];
    }
}
