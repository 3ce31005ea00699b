namespace Eco.Internal
{
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>A sort key: an element with the direction it sorts in.</summary>
    public class SortElement : IElement
    {
        private readonly IElement fValue;

        /// <summary>A key for a value and a direction.</summary>
        public SortElement(IElement value, OclSortDirection direction)
        {
            fValue = value;
            Direction = direction;
        }

        /// <summary>The direction the key sorts in.</summary>
        public OclSortDirection Direction { get; }

        /// <summary>The key's value.</summary>
        public object AsObject
        {
            get { return fValue?.AsObject; }
            set { fValue.AsObject = value; }
        }

        /// <summary>The content type of the value.</summary>
        public ContentType ContentType
        {
            get { return fValue.ContentType; }
        }

        /// <summary>The type of the value.</summary>
        public IClassifier UmlType
        {
            get { return fValue.UmlType; }
        }

        /// <summary>A key is read-only.</summary>
        public bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>A key is not mutable.</summary>
        public bool Mutable
        {
            get { return false; }
        }

        /// <summary>Keys are not assigned.</summary>
        public void Assign(IElement element)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>A copy of the value.</summary>
        public IElement CloneValue(bool readOnly)
        {
            return fValue.CloneValue(readOnly);
        }

        /// <summary>The value as a collection.</summary>
        public IElementCollection GetAsCollection()
        {
            return fValue.GetAsCollection();
        }

        /// <summary>Whether the value equals an element.</summary>
        public bool IsEqual(IElement element)
        {
            return fValue.IsEqual(element);
        }

        /// <summary>The hash of the value.</summary>
        public int GetIsEqualHashCode()
        {
            return fValue.GetIsEqualHashCode();
        }

        /// <summary>Subscribes to the value.</summary>
        public void SubscribeToValue(ISubscriber subscriber)
        {
            fValue.SubscribeToValue(subscriber);
        }
    }
}
