namespace Eco.ObjectImplementation
{
    using System;
    using System.Collections;
    using Eco.ObjectRepresentation;

    /// <summary>Walks object lists a page at a time, fetching each page before its objects are used.</summary>
    public static class ObjectListHelper
    {
        /// <summary>Objects fetched together when one of them is reached.</summary>
        public const int PageSize = 50;

        /// <summary>Makes sure the page holding the index is fetched.</summary>
        public static void EnsureFetchedPage(IObjectList list, IObject obj, int index)
        {
            int start = index - index % PageSize;
            list.EnsureRange(start, Math.Min(start + PageSize, list.Count) - 1);
        }

        /// <summary>Enumerates the objects of the list, fetching page by page.</summary>
        public static IEnumerator GetObjectListEnumerator(IObjectList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                IObject obj = list[i];
                if (i % PageSize == 0)
                {
                    EnsureFetchedPage(list, obj, i);
                }
                yield return obj;
            }
        }
    }
}
