namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>
    /// An element whose value is an expression evaluated on a root each time it is read; a
    /// subscriber is told when anything the expression read changes.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOcl")]
    public class DerivedElement : IElement
    {
        private readonly IElement fRoot;
        private readonly TBoldOclService fService;
        private readonly string fExpression;

        /// <summary>The value of an expression on a root.</summary>
        public DerivedElement(IElement root, TBoldOclService service, string expression)
        {
            fRoot = root;
            fService = service;
            fExpression = expression;
        }

        private IElement Value
        {
            get { return fService.Evaluate(fRoot, fExpression); }
        }

        /// <summary>The current value; a derived value cannot be set.</summary>
        public object AsObject
        {
            get { return Value?.AsObject; }
            set { throw new InvalidOperationException(fExpression); }
        }

        /// <summary>The content type of the current value.</summary>
        public ContentType ContentType
        {
            get { return Value?.ContentType ?? ContentType.Primitive; }
        }

        /// <summary>The type of the expression.</summary>
        public IClassifier UmlType
        {
            get { return fService.ExpressionType(fExpression, fRoot?.UmlType, true); }
        }

        /// <summary>Always read-only.</summary>
        public bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>Never mutable.</summary>
        public bool Mutable
        {
            get { return false; }
        }

        /// <summary>A derived value cannot be assigned.</summary>
        public void Assign(IElement element)
        {
            throw new InvalidOperationException(fExpression);
        }

        /// <summary>A copy of the current value.</summary>
        public IElement CloneValue(bool readOnly)
        {
            return Value?.CloneValue(readOnly);
        }

        /// <summary>The current value as a collection.</summary>
        public IElementCollection GetAsCollection()
        {
            return Value?.GetAsCollection();
        }

        /// <summary>Whether the current value equals an element's.</summary>
        public bool IsEqual(IElement element)
        {
            return OclValues.Equal(Value, element);
        }

        /// <summary>The hash of the current value.</summary>
        public int GetIsEqualHashCode()
        {
            return AsObject?.GetHashCode() ?? 0;
        }

        /// <summary>Evaluates with subscription: the subscriber is told when an input changes.</summary>
        public void SubscribeToValue(ISubscriber subscriber)
        {
            fService.EvaluateAndSubscribe(fRoot, fExpression, subscriber, subscriber);
        }
    }
}
