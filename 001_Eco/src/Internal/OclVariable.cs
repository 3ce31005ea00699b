namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>
    /// A value variable the evaluator keeps for itself when the space has given it no variable
    /// factory (an expression evaluated on values alone).
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclEvaluator")]
    public class OclVariable : IVariable
    {
        /// <summary>A variable of a type (null when the model has none) holding a value.</summary>
        public OclVariable(IClassifier type, object value)
        {
            StaticUmlType = type;
            AsObject = value;
        }

        /// <summary>The declared type.</summary>
        public IClassifier StaticUmlType { get; }

        /// <summary>The value.</summary>
        public object AsObject { get; set; }

        /// <summary>A primitive.</summary>
        public ContentType ContentType
        {
            get { return ContentType.Primitive; }
        }

        /// <summary>The declared type.</summary>
        public IClassifier UmlType
        {
            get { return StaticUmlType; }
        }

        /// <summary>Changeable.</summary>
        public bool ReadOnly
        {
            get { return false; }
        }

        /// <summary>Changeable.</summary>
        public bool Mutable
        {
            get { return true; }
        }

        /// <summary>Takes another element's value.</summary>
        public void Assign(IElement element)
        {
            AsObject = element?.AsObject;
        }

        /// <summary>A copy holding the same value.</summary>
        public IElement CloneValue(bool readOnly)
        {
            return new OclVariable(StaticUmlType, AsObject);
        }

        /// <summary>A value is no collection.</summary>
        public IElementCollection GetAsCollection()
        {
            return null;
        }

        /// <summary>Whether an element holds an equal value.</summary>
        public bool IsEqual(IElement element)
        {
            return OclValues.Equal(AsObject, element?.AsObject);
        }

        /// <summary>The hash of the value.</summary>
        public int GetIsEqualHashCode()
        {
            return AsObject?.GetHashCode() ?? 0;
        }

        /// <summary>Nothing outside the evaluator changes the variable, so no one is told.</summary>
        public void SubscribeToValue(ISubscriber subscriber)
        {
        }
    }
}
