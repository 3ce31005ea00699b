namespace Eco.UmlRt.Impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>An ordered list of model elements, reachable by position and by name.</summary>
    public class ElementList<T> : ICollection where T : class
    {
        private readonly List<T> items = new List<T>();

        /// <summary>Number of elements.</summary>
        public int Count => items.Count;

        /// <summary>The element at a position.</summary>
        public T this[int index] => items[index];

        /// <summary>Appends an element.</summary>
        public void Add(T item)
        {
            items.Add(item);
        }

        /// <summary>Whether the element is in the list.</summary>
        public bool Contains(T item) => item != null && items.Contains(item);

        /// <summary>The first element with the given name (case-insensitive), or null.</summary>
        public T GetItemByName(string name)
        {
            foreach (T item in items)
            {
                if (string.Equals(NameOf(item), name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>The name an element is found by.</summary>
        protected virtual string NameOf(T item) => (item as IModelElement)?.Name ?? (item as ITrigger)?.Name;

        /// <inheritdoc/>
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <inheritdoc/>
        public void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

        /// <inheritdoc/>
        public bool IsSynchronized => false;

        /// <inheritdoc/>
        public object SyncRoot => items;
    }
}
