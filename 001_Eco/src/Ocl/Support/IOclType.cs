namespace Eco.Ocl.Support
{
    using Eco.UmlRt;

    /// <summary>A type as the OCL evaluator sees it.</summary>
    public interface IOclType
    {
        /// <summary>The type's name.</summary>
        string Name();

        /// <summary>The model type, when the type has one.</summary>
        IClassifier UMLType { get; }

        /// <summary>Whether the type has a model type.</summary>
        bool HasUmlType();

        /// <summary>Whether the type is a collection.</summary>
        bool IsListType();

        /// <summary>Whether the type is a collection of objects.</summary>
        bool IsObjectListType();

        /// <summary>Whether the type is a class.</summary>
        bool IsObjectType();

        /// <summary>Whether the type is a primitive or enumeration type.</summary>
        bool IsSimpleType();

        /// <summary>Whether both are the same type.</summary>
        bool IsSameType(IOclType oclType);

        /// <summary>Whether values of this type may be used where the other is expected.</summary>
        bool ConformsTo(IOclType other);

        /// <summary>The collection type of this element type.</summary>
        IOclType CollectionType { get; }

        /// <summary>The element type of this collection type.</summary>
        IOclType ElementType { get; }
    }
}
