namespace Eco.ObjectRepresentation
{
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>A value the framework hands out: a simple value, an object, a reference or a list.</summary>
    public interface IElement
    {
        /// <summary>The value as a .NET object.</summary>
        object AsObject { get; set; }

        /// <summary>What the element holds.</summary>
        ContentType ContentType { get; }

        /// <summary>The model type of the value.</summary>
        IClassifier UmlType { get; }

        /// <summary>Whether the value may not be set.</summary>
        bool ReadOnly { get; }

        /// <summary>Whether the element may change.</summary>
        bool Mutable { get; }

        /// <summary>Copies the value of another element into this one.</summary>
        void Assign(IElement element);

        /// <summary>A copy of the element.</summary>
        IElement CloneValue(bool readOnly);

        /// <summary>The value as a collection.</summary>
        IElementCollection GetAsCollection();

        /// <summary>Whether the values are equal.</summary>
        bool IsEqual(IElement element);

        /// <summary>Hash matching IsEqual.</summary>
        int GetIsEqualHashCode();

        /// <summary>Subscribes to changes of the value.</summary>
        void SubscribeToValue(ISubscriber subscriber);
    }
}
