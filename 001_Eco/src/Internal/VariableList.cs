namespace Eco.Internal
{
    using System.Collections;
    using System.Collections.Generic;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>Named values handed to an expression as its variables.</summary>
    public class VariableList : IModifiableVariableList
    {
        private readonly List<IExternalVariable> variables = new List<IExternalVariable>();

        /// <summary>Number of variables.</summary>
        public int Count => variables.Count;

        /// <summary>The variable at a position.</summary>
        public IExternalVariable this[int index] => variables[index];

        /// <summary>Adds a variable.</summary>
        public void Add(string name, IElement value)
        {
            variables.Add(new ExternalVariable(name, value));
        }

        /// <summary>Tells the subscriber when any variable's value changes.</summary>
        public void Subscribe(ISubscriber subscriber)
        {
            foreach (IExternalVariable variable in variables)
            {
                variable.Element?.SubscribeToValue(subscriber);
            }
        }

        /// <summary>Enumerates the variables.</summary>
        public IEnumerator GetEnumerator() => variables.GetEnumerator();

        private sealed class ExternalVariable : IExternalVariable
        {
            public ExternalVariable(string name, IElement element)
            {
                Name = name;
                Element = element;
            }

            public string Name { get; }

            public IElement Element { get; }

            public IClassifier StaticUmlType => Element?.UmlType;
        }
    }
}
