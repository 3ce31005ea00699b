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

        /// <summary>The items, one a line.</summary>
        public static string NewlineList<T>(this IEnumerable<T> items) => string.Join(Environment.NewLine, items);

        /// <summary>A sequence of just the item.</summary>
        public static IEnumerable<T> SingleItemAsEnumerable<T>(this T item) { yield return item; }

        /// <summary>The index of the first item that matches; -1 when none does.</summary>
        public static int FirstIndex<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            var index = 0;
            foreach (var item in items)
            {
                if (match(item)) return index;
                index++;
            }
            return -1;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
