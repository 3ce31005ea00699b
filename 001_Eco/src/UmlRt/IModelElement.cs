namespace Eco.UmlRt
{
    /// <summary>A named element of the runtime model.</summary>
    public interface IModelElement
    {
        /// <summary>The element's name.</summary>
        string Name { get; }

        /// <summary>The element's tagged values.</summary>
        ITaggedValueCollection TaggedValues { get; }

        /// <summary>The element's constraints.</summary>
        IConstraintCollection Constraints { get; }

        /// <summary>The package holding the element.</summary>
        IPackage Package { get; }
    }
}
