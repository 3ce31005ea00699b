namespace Eco.ObjectRepresentation
{
    using Eco.UmlRt;

    /// <summary>An element that holds a value of a declared type.</summary>
    public interface IVariable : IElement
    {
        /// <summary>The declared type (the value may be of a subtype).</summary>
        IClassifier StaticUmlType { get; }
    }
}
