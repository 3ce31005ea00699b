namespace Eco.Services
{
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>A named variable handed to an expression.</summary>
    public interface IExternalVariable
    {
        /// <summary>The name used in the expression.</summary>
        string Name { get; }

        /// <summary>The variable's value.</summary>
        IElement Element { get; }

        /// <summary>The declared type of the variable.</summary>
        IClassifier StaticUmlType { get; }
    }
}
