namespace Eco.ObjectRepresentation
{
    using System.Collections;
    using Eco.UmlRt;

    /// <summary>A list element.</summary>
    public interface IElementCollection : IElement, ICollection
    {
        /// <summary>The collection type.</summary>
        ICollectionType UmlCollectionType { get; }

        /// <summary>The element at a position.</summary>
        IElement this[int index] { get; set; }

        /// <summary>Adds an element.</summary>
        void Add(IElement value);

        /// <summary>Adds a new element and returns it.</summary>
        IElement AddNew();

        /// <summary>Whether the element is in the list.</summary>
        bool Contains(IElement value);

        /// <summary>Position of the element, or -1.</summary>
        int IndexOf(IElement value);

        /// <summary>Inserts an element.</summary>
        void Insert(int index, IElement value);

        /// <summary>Removes an element.</summary>
        void Remove(IElement value);

        /// <summary>Removes the element at a position.</summary>
        void RemoveAt(int index);

        /// <summary>Empties the list.</summary>
        void Clear();
    }
}
