namespace Eco.Internal
{
    using System;
    using System.Collections;
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>A list of objects outside the cache, such as an expression's result.</summary>
    public class FreeStandingObjectList : IObjectList, IList
    {
        private readonly ArrayList items = new ArrayList();

        /// <summary>Sets the class of the objects (null: any) and whether deleted objects drop out.</summary>
        public FreeStandingObjectList(IClass umlClass, bool removeDeletedObjects)
        {
            UmlClass = umlClass;
            RemoveDeletedObjects = removeDeletedObjects;
        }

        /// <summary>The class of the objects, or null.</summary>
        public IClass UmlClass { get; }

        /// <summary>Whether deleted objects drop out of the list.</summary>
        public bool RemoveDeletedObjects { get; set; }

        /// <summary>Number of objects.</summary>
        public int Count => items.Count;

        /// <summary>The object at a position.</summary>
        public IObject this[int index] => (IObject)items[index];

        object IList.this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        /// <summary>The objects are held in memory: nothing to fetch.</summary>
        public void EnsureRange(int fromIndex, int toIndex)
        {
        }

        /// <summary>An untyped list cannot make objects.</summary>
        public IElement AddNew() => throw new NotSupportedException();

        /// <summary>Appends an object.</summary>
        public int Add(object value) => items.Add(value);

        /// <summary>Empties the list.</summary>
        public void Clear() => items.Clear();

        /// <summary>Whether the object is listed.</summary>
        public bool Contains(object value) => items.Contains(value);

        /// <summary>Position of the object, or -1.</summary>
        public int IndexOf(object value) => items.IndexOf(value);

        /// <summary>Inserts an object.</summary>
        public void Insert(int index, object value) => items.Insert(index, value);

        /// <summary>Removes an object.</summary>
        public void Remove(object value) => items.Remove(value);

        /// <summary>Removes the object at a position.</summary>
        public void RemoveAt(int index) => items.RemoveAt(index);

        /// <summary>Never.</summary>
        public bool IsReadOnly => false;

        /// <summary>Never.</summary>
        public bool IsFixedSize => false;

        /// <summary>Not synchronized.</summary>
        public bool IsSynchronized => false;

        /// <summary>The list itself.</summary>
        public object SyncRoot => this;

        /// <summary>Copies the objects to an array.</summary>
        public void CopyTo(Array array, int index) => items.CopyTo(array, index);

        /// <summary>Enumerates the objects.</summary>
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
