namespace Eco.ObjectImplementation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>A typed view of an untyped list of model objects; changes go to the list.</summary>
    public class ObjectListAdapter<T> : IEcoList<T>
    {
        private readonly IList list;

        /// <summary>Wraps the list.</summary>
        public ObjectListAdapter(IList list)
        {
            this.list = list ?? throw new ArgumentNullException(nameof(list));
        }

        /// <summary>The object at a position.</summary>
        public T this[int index]
        {
            get => (T)list[index];
            set => list[index] = value;
        }

        /// <summary>Number of objects.</summary>
        public int Count => list.Count;

        /// <summary>Whether the list refuses changes.</summary>
        public bool IsReadOnly => list.IsReadOnly;

        /// <summary>Appends an object.</summary>
        public void Add(T item) => list.Add(item);

        /// <summary>Empties the list.</summary>
        public void Clear() => list.Clear();

        /// <summary>Whether the object is listed.</summary>
        public bool Contains(T item) => list.Contains(item);

        /// <summary>Copies the objects to an array.</summary>
        public void CopyTo(T[] array, int arrayIndex) => list.CopyTo(array, arrayIndex);

        /// <summary>Position of the object, or -1.</summary>
        public int IndexOf(T item) => list.IndexOf(item);

        /// <summary>Inserts an object.</summary>
        public void Insert(int index, T item) => list.Insert(index, item);

        /// <summary>Removes an object; whether it was listed.</summary>
        public bool Remove(T item)
        {
            bool found = list.Contains(item);
            list.Remove(item);
            return found;
        }

        /// <summary>Removes the object at a position.</summary>
        public void RemoveAt(int index) => list.RemoveAt(index);

        /// <summary>Enumerates the objects.</summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (object item in list)
            {
                yield return (T)item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
