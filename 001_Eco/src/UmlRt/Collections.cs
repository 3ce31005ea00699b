namespace Eco.UmlRt
{
    using System.Collections;

    /// <summary>A read-only list of model elements, reachable by position and by name.</summary>
    public interface IModelElementCollection<T> : ICollection
    {
        /// <summary>The element at a position.</summary>
        T this[int index] { get; }

        /// <summary>The element with the given name, or null.</summary>
        T GetItemByName(string name);

        /// <summary>Whether the element is in the list.</summary>
        bool Contains(T item);
    }

    /// <summary>Features of a classifier.</summary>
    public interface IFeatureCollection : IModelElementCollection<IFeature>
    {
    }

    /// <summary>Methods of a class.</summary>
    public interface IMethodCollection : IModelElementCollection<IMethod>
    {
    }

    /// <summary>Structural features of a class.</summary>
    public interface IStructuralFeatureCollection : IModelElementCollection<IStructuralFeature>
    {
    }

    /// <summary>Attributes.</summary>
    public interface IAttributeCollection : IModelElementCollection<IAttribute>
    {
    }

    /// <summary>Classifiers.</summary>
    public interface IClassifierCollection : IModelElementCollection<IClassifier>
    {
    }

    /// <summary>Method parameters.</summary>
    public interface IParameterCollection : IModelElementCollection<IParameter>
    {
    }

    /// <summary>Enumeration literals.</summary>
    public interface IEnumerationLiteralCollection : IModelElementCollection<IEnumerationLiteral>
    {
    }

    /// <summary>Constraints of a model element.</summary>
    public interface IConstraintCollection : IModelElementCollection<IConstraint>
    {
    }

    /// <summary>A constraint: a named boolean expression.</summary>
    public interface IConstraint : IModelElement
    {
        /// <summary>The expression.</summary>
        IExpression Body { get; }
    }

    /// <summary>A tagged value.</summary>
    public interface ITaggedValue
    {
        /// <summary>The tag.</summary>
        string Tag { get; }

        /// <summary>The value.</summary>
        string Value { get; }
    }

    /// <summary>Tagged values of a model element.</summary>
    public interface ITaggedValueCollection : IEnumerable
    {
        /// <summary>Number of tagged values.</summary>
        int Count { get; }

        /// <summary>The tagged value with the given tag, or null.</summary>
        ITaggedValue ValueForTag(string tag);
    }
}
