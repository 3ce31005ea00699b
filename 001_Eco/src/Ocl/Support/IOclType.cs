namespace Eco.Ocl.Support
{
    /// <summary>A type as the OCL evaluator sees it.</summary>
    public interface IOclType
    {
        /// <summary>The type's name.</summary>
        string Name();

        /// <summary>Whether values of this type may be used where the other is expected.</summary>
        bool ConformsTo(IOclType other);

        /// <summary>The collection type of this element type.</summary>
        IOclType CollectionType { get; }

        /// <summary>The element type of this collection type.</summary>
        IOclType ElementType { get; }
    }
}
