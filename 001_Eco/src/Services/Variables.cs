namespace Eco.Services
{
    using Eco.ObjectRepresentation;
    using Eco.Subscription;

    /// <summary>Named variables handed to an expression.</summary>
    public interface IExternalVariableList : System.Collections.IEnumerable
    {
        /// <summary>Number of variables.</summary>
        int Count { get; }

        /// <summary>The variable at a position.</summary>
        IExternalVariable this[int index] { get; }

        /// <summary>Subscribes to changes of the list and of its variables' values.</summary>
        void Subscribe(ISubscriber subscriber);
    }

    /// <summary>A variable list that can be added to.</summary>
    public interface IModifiableVariableList : IExternalVariableList
    {
        /// <summary>Adds a variable.</summary>
        void Add(string name, IElement value);
    }
}
