namespace Eco.ObjectRepresentation
{
    using System;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>A constant value of a data type: read-only, never changes, so nothing to subscribe to.</summary>
    public class PrimitiveConstantImpl : IPrimitive
    {
        private readonly object fValue;

        /// <summary>A constant of a data type, held for an owner (may be null).</summary>
        public PrimitiveConstantImpl(object owner, IDataType dataType, object value)
        {
            Owner = owner;
            UmlDataType = dataType;
            fValue = value;
        }

        /// <summary>What the constant was made for.</summary>
        public object Owner { get; }

        /// <summary>The data type.</summary>
        public IDataType UmlDataType { get; }

        /// <summary>The value; a constant cannot be set.</summary>
        public object AsObject
        {
            get { return fValue; }
            set { throw new InvalidOperationException(UmlDataType?.Name); }
        }

        /// <summary>A primitive.</summary>
        public ContentType ContentType
        {
            get { return ContentType.Primitive; }
        }

        /// <summary>The data type.</summary>
        public IClassifier UmlType
        {
            get { return UmlDataType; }
        }

        /// <summary>Always read-only.</summary>
        public bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>Never mutable.</summary>
        public bool Mutable
        {
            get { return false; }
        }

        /// <summary>A constant cannot be assigned.</summary>
        public void Assign(IElement element)
        {
            throw new InvalidOperationException(UmlDataType?.Name);
        }

        /// <summary>The constant itself (it cannot change).</summary>
        public IElement CloneValue(bool readOnly)
        {
            return this;
        }

        /// <summary>A constant is no collection.</summary>
        public IElementCollection GetAsCollection()
        {
            return null;
        }

        /// <summary>Whether an element holds an equal value.</summary>
        public bool IsEqual(IElement element)
        {
            return element != null && Equals(fValue, element.AsObject);
        }

        /// <summary>The hash of the value.</summary>
        public int GetIsEqualHashCode()
        {
            return fValue == null ? 0 : fValue.GetHashCode();
        }

        /// <summary>A constant never changes, so there is nothing to tell a subscriber.</summary>
        public void SubscribeToValue(ISubscriber subscriber)
        {
        }
    }
}
