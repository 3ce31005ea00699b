namespace Eco.ObjectRepresentation
{
    /// <summary>Members reached through IElementCollection that only some collections have.</summary>
    public static class ElementCollectionExtensions
    {
        /// <summary>
        /// Makes sure the elements in a range are fetched: a list of objects fetches them, any other
        /// collection holds its elements already.
        /// </summary>
        public static void EnsureRange(this IElementCollection collection, int fromIndex, int toIndex)
        {
            (collection as IObjectList)?.EnsureRange(fromIndex, toIndex);
        }
    }
}
