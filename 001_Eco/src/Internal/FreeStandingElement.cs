namespace Eco.Internal
{
    using System;
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>A value outside the cache (a variable or a constant) with its model type.</summary>
    public class FreeStandingElement : IElement
    {
        private readonly QualifiedPublisher publisher = new QualifiedPublisher();
        private object value;

        /// <summary>Sets the type, the first value and whether the value may change.</summary>
        public FreeStandingElement(IClassifier type, object value, bool readOnly)
        {
            UmlType = type;
            this.value = value;
            ReadOnly = readOnly;
        }

        /// <summary>The value; a constant refuses a new one.</summary>
        public object AsObject
        {
            get => value;
            set
            {
                if (ReadOnly)
                {
                    throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
                }
                this.value = value;
                publisher.Send(this, this, EventArgs.Empty);
            }
        }

        /// <summary>What kind of value the type holds.</summary>
        public ContentType ContentType
        {
            get
            {
                switch (UmlType?.ClassifierType)
                {
                    case ClassifierType.instance:
                        return ContentType.ctObjectReference;
                    case ClassifierType.collection:
                        return ContentType.List;
                    case ClassifierType.type:
                        return ContentType.TypeType;
                    default:
                        return ContentType.Primitive;
                }
            }
        }

        /// <summary>The model type.</summary>
        public IClassifier UmlType { get; }

        /// <summary>Whether the value is fixed.</summary>
        public bool ReadOnly { get; }

        /// <summary>Whether the value may change.</summary>
        public bool Mutable => !ReadOnly;

        /// <summary>Takes the other element's value.</summary>
        public void Assign(IElement element) => AsObject = element?.AsObject;

        /// <summary>A copy holding the same value.</summary>
        public IElement CloneValue(bool readOnly) => new FreeStandingElement(UmlType, value, readOnly);

        /// <summary>The value as a list, when it is one.</summary>
        public IElementCollection GetAsCollection() => value as IElementCollection;

        /// <summary>Whether the other element holds an equal value.</summary>
        public bool IsEqual(IElement element) => element != null && Equals(value, element.AsObject);

        /// <summary>Hash matching <see cref="IsEqual"/>.</summary>
        public int GetIsEqualHashCode() => value?.GetHashCode() ?? 0;

        /// <summary>Tells the subscriber when the value changes.</summary>
        public void SubscribeToValue(ISubscriber subscriber) => publisher.AddSubscription(this, subscriber);
    }
}
