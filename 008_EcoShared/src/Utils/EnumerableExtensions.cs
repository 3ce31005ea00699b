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

        /// <summary>One of the items, picked at random; the default when there are none.</summary>
        public static T Random<T>(this IEnumerable<T> items)
        {
            var list = items as IReadOnlyList<T> ?? items.ToList();
            return list.Count == 0 ? default : list[RandomUtil.Range(0, list.Count)];
        }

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

        /// <summary>Calls <paramref name="action"/> with each item and its index.</summary>
        public static void ForEachIndex<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            var i = 0;
            foreach (var item in items) action(item, i++);
        }

        /// <summary>The items as a list: the same list when they are one.</summary>
        public static List<T> AsList<T>(this IEnumerable<T> items) => items as List<T> ?? items.ToList();

        /// <summary>Whether no item matches.</summary>
        public static bool None<T>(this IEnumerable<T> items, Func<T, bool> predicate) => !items.Any(predicate);

        /// <summary>Whether any item is not null.</summary>
        public static bool AnyNotNull<T>(this IEnumerable<T> items) where T : class => items.Any(item => item != null);

        /// <summary>The results of <paramref name="select"/> that are not null.</summary>
        public static IEnumerable<TResult> SelectNonNull<T, TResult>(this IEnumerable<T> items, Func<T, TResult> select) where TResult : class => items.Select(select).Where(item => item != null);

        /// <summary>The items as a list for a sentence: "a, b and c".</summary>
        public static string CommaList<T>(this IEnumerable<T> items)
        {
            var texts = items.Select(item => item?.ToString()).ToList();
            return texts.Count <= 1 ? string.Concat(texts) : string.Join(", ", texts.Take(texts.Count - 1)) + " and " + texts.Last();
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

        /// <summary>Puts <paramref name="item"/> at <paramref name="index"/>, dropping the items from there on (and padding with defaults up to it).</summary>
        public static void InsertAtIndex<T>(this List<T> list, int index, T item)
        {
            if (list.Count > index) list.RemoveRange(index, list.Count - index);
            while (list.Count < index) list.Add(default);
            list.Add(item);
        }

        /// <summary>The tree below <paramref name="root"/>, depth first, each node with its depth (0 for the root).</summary>
        public static IEnumerable<(T, int)> DepthFirstTraversal<T>(this T root, Func<T, IEnumerable<T>> children)
        {
            var stack = new Stack<(T, int)>();
            stack.Push((root, 0));
            while (stack.Count > 0)
            {
                var (node, depth) = stack.Pop();
                yield return (node, depth);
                foreach (var child in (children(node) ?? Enumerable.Empty<T>()).Reverse()) stack.Push((child, depth + 1));
            }
        }
    }
}
