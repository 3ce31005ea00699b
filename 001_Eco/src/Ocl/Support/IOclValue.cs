namespace Eco.Ocl.Support
{
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>A value slot of the evaluator: an element, or a type when the slot names a type.</summary>
    public interface IOclValue
    {
        /// <summary>The element held (not for a type slot).</summary>
        IElement Element { get; }

        /// <summary>The static type of the slot.</summary>
        IOclType OclType { get; set; }

        /// <summary>The type held by a type slot.</summary>
        IClassifier ClassifierValue { get; }

        /// <summary>Whether the slot holds a type.</summary>
        bool IsTypeNode { get; }

        /// <summary>Whether the slot owns its element (else it refers to one owned elsewhere).</summary>
        bool OwnsValue { get; }

        /// <summary>The character offset of the expression part in the text.</summary>
        int Pos { get; }

        /// <summary>Holds an element the slot owns.</summary>
        void SetOwnedElement(IElement value);

        /// <summary>Refers to an element owned elsewhere.</summary>
        void SetReferenceElement(IElement value);

        /// <summary>Holds a type.</summary>
        void SetReferenceClassifier(IClassifier value);

        /// <summary>Holds the default value of the slot's type.</summary>
        void SetDefaultValue(IOclOperationSupport support);

        /// <summary>Moves the value into another slot.</summary>
        void TransferValue(IOclValue node);
    }
}
