namespace Eco.Internal
{
    using System.Collections;
    using Eco.ObjectRepresentation;

    /// <summary>An element being sorted, with its list of sort keys.</summary>
    public class PlainObject
    {
        /// <summary>The sort keys (elements, possibly SortElements).</summary>
        public ArrayList SortArg;

        /// <summary>The element being sorted.</summary>
        public IElement SortObj;
    }
}
