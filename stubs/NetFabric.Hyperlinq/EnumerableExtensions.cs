// Stand-in for the enumerable extensions of the NetFabric.Hyperlinq library (not served by any
// registry): a ForEach that passes a state along, and AsValueEnumerable.
namespace NetFabric.Hyperlinq
{
    using System;
    using System.Collections.Generic;

    public static class EnumerableExtensions
    {
        /// <summary>Calls <paramref name="action"/> with each item and <paramref name="state"/>.</summary>
        public static void ForEach<T, TState>(this IEnumerable<T> source, TState state, Action<T, TState> action)
        {
            foreach (var item in source) action(item, state);
        }

        /// <summary>The items, for the LINQ operators to run on.</summary>
        public static IEnumerable<T> AsValueEnumerable<T>(this IEnumerable<T> source) => source;
    }
}
