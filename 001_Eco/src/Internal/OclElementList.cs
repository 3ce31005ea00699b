namespace Eco.Internal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>
    /// A list of elements the evaluator keeps for itself: the values of an iteration's body, and
    /// collections whose type the model has no classifier for.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclEvaluator")]
    public class OclElementList : IElementCollection
    {
        private readonly List<IElement> fItems = new List<IElement>();

        /// <summary>A list of a collection type (null when the model has none).</summary>
        public OclElementList(ICollectionType type)
        {
            UmlCollectionType = type;
        }

        /// <summary>The collection type, or null.</summary>
        public ICollectionType UmlCollectionType { get; }

        /// <summary>The element at a position.</summary>
        public IElement this[int index]
        {
            get { return fItems[index]; }
            set { fItems[index] = value; }
        }

        /// <summary>The number of elements.</summary>
        public int Count
        {
            get { return fItems.Count; }
        }

        /// <summary>The values of the elements.</summary>
        public object AsObject
        {
            get
            {
                List<object> values = new List<object>();
                foreach (IElement item in fItems)
                {
                    values.Add(item?.AsObject);
                }
                return values;
            }
            set { throw new InvalidOperationException(); }
        }

        /// <summary>A list.</summary>
        public ContentType ContentType
        {
            get { return ContentType.List; }
        }

        /// <summary>The collection type, or null.</summary>
        public IClassifier UmlType
        {
            get { return UmlCollectionType; }
        }

        /// <summary>Changeable.</summary>
        public bool ReadOnly
        {
            get { return false; }
        }

        /// <summary>Changeable.</summary>
        public bool Mutable
        {
            get { return true; }
        }

        /// <summary>Not synchronized.</summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>The list itself.</summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>Takes the elements of another collection.</summary>
        public void Assign(IElement element)
        {
            fItems.Clear();
            IElementCollection other = element as IElementCollection ?? element?.GetAsCollection();
            for (int i = 0; other != null && i < other.Count; i++)
            {
                fItems.Add(other[i]);
            }
        }

        /// <summary>A copy holding the same elements.</summary>
        public IElement CloneValue(bool readOnly)
        {
            OclElementList copy = new OclElementList(UmlCollectionType);
            copy.fItems.AddRange(fItems);
            return copy;
        }

        /// <summary>The list itself.</summary>
        public IElementCollection GetAsCollection()
        {
            return this;
        }

        /// <summary>Whether another collection holds equal values in the same order.</summary>
        public bool IsEqual(IElement element)
        {
            IElementCollection other = element as IElementCollection;
            if (other == null || other.Count != Count)
            {
                return false;
            }
            for (int i = 0; i < Count; i++)
            {
                if (!OclValues.Equal(fItems[i], other[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A hash of the number of elements.</summary>
        public int GetIsEqualHashCode()
        {
            return Count;
        }

        /// <summary>Subscribes to the values of the elements.</summary>
        public void SubscribeToValue(ISubscriber subscriber)
        {
            foreach (IElement item in fItems)
            {
                item?.SubscribeToValue(subscriber);
            }
        }

        /// <summary>Adds an element at the end.</summary>
        public void Add(IElement value)
        {
            fItems.Add(value);
        }

        /// <summary>Lists of unknown type make no new elements.</summary>
        public IElement AddNew()
        {
            throw new InvalidOperationException();
        }

        /// <summary>Whether an equal value is in the list.</summary>
        public bool Contains(IElement value)
        {
            return IndexOf(value) >= 0;
        }

        /// <summary>The position of the first equal value, or -1.</summary>
        public int IndexOf(IElement value)
        {
            return OclValues.IndexOf(this, value);
        }

        /// <summary>Inserts an element.</summary>
        public void Insert(int index, IElement value)
        {
            fItems.Insert(index, value);
        }

        /// <summary>Removes the first equal value.</summary>
        public void Remove(IElement value)
        {
            int index = IndexOf(value);
            if (index >= 0)
            {
                fItems.RemoveAt(index);
            }
        }

        /// <summary>Removes the element at a position.</summary>
        public void RemoveAt(int index)
        {
            fItems.RemoveAt(index);
        }

        /// <summary>Removes all elements.</summary>
        public void Clear()
        {
            fItems.Clear();
        }

        /// <summary>Copies the elements into an array.</summary>
        public void CopyTo(Array array, int index)
        {
            ((ICollection)fItems).CopyTo(array, index);
        }

        /// <summary>The elements in order.</summary>
        public IEnumerator GetEnumerator()
        {
            return fItems.GetEnumerator();
        }
    }
}
