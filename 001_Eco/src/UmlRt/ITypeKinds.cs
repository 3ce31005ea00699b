namespace Eco.UmlRt
{
    /// <summary>A collection classifier.</summary>
    public interface ICollectionType : IClassifier
    {
        /// <summary>The element classifier.</summary>
        IClassifier ElementType { get; }

        /// <summary>The collection types of the same element type.</summary>
        ICollectionKinds CollectionKinds { get; }
    }

    /// <summary>The four collection types of one element type.</summary>
    public interface ICollectionKinds
    {
        /// <summary>Set.</summary>
        ICollectionType SetType { get; }

        /// <summary>Bag.</summary>
        ICollectionType BagType { get; }

        /// <summary>Sequence.</summary>
        ICollectionType SequenceType { get; }

        /// <summary>Ordered set.</summary>
        ICollectionType OrderedSetType { get; }
    }

    /// <summary>A value type of the model.</summary>
    public interface IDataType : IClassifier
    {
    }

    /// <summary>A simple (value) type.</summary>
    public interface ISimpleType : IDataType
    {
        /// <summary>The value a fresh member of this type holds.</summary>
        object DefaultContent { get; }

        /// <summary>Parses a value from its text form.</summary>
        object AsObjectFromString(string value);
    }

    /// <summary>A primitive type that can take values of other types.</summary>
    public interface IPrimitiveType : ISimpleType
    {
        /// <summary>Converts a value of this type for assignment to a member of the target type.</summary>
        object AssignConvertAsObject(object value, IClassifier target);
    }

    /// <summary>An enumeration type.</summary>
    public interface IEnumerationType : ISimpleType
    {
        /// <summary>The literals.</summary>
        IEnumerationLiteralCollection Literals { get; }
    }

    /// <summary>A literal of an enumeration.</summary>
    public interface IEnumerationLiteral : IModelElement
    {
        /// <summary>The literal's value.</summary>
        object Value { get; }
    }

    /// <summary>The types every model has.</summary>
    public interface IPredefinedTypes
    {
        /// <summary>The type of the null value.</summary>
        IClassifier NullType { get; }
    }
}
