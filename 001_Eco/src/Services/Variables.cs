namespace Eco.Services
{
    using Eco.ObjectRepresentation;

    /// <summary>Named variables handed to an expression.</summary>
    public interface IExternalVariableList : System.Collections.IEnumerable
    {
        /// <summary>Number of variables.</summary>
        int Count { get; }
    }

    /// <summary>A variable list that can be added to.</summary>
    public interface IModifiableVariableList : IExternalVariableList
    {
        /// <summary>Adds a variable.</summary>
        void Add(string name, IElement value);
    }
}
