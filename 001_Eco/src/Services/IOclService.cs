namespace Eco.Services
{
    using Eco.ObjectRepresentation;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>Evaluates OCL expressions.</summary>
    public interface IOclService
    {
        /// <summary>Evaluates an expression without a root.</summary>
        IElement Evaluate(string expression);

        /// <summary>Evaluates an expression without a root, with variables.</summary>
        IElement Evaluate(string expression, IExternalVariableList vars);

        /// <summary>Evaluates an expression on a root.</summary>
        IElement Evaluate(IElement root, string expression);

        /// <summary>Evaluates an expression on a root, with variables.</summary>
        IElement Evaluate(IElement root, string expression, IExternalVariableList vars);

        /// <summary>Evaluates and subscribes to the values read.</summary>
        IElement EvaluateAndSubscribe(IElement root, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber);

        /// <summary>Evaluates with variables and subscribes to the values read.</summary>
        IElement EvaluateAndSubscribe(IElement root, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber);

        /// <summary>Evaluates in a context and subscribes to the values read.</summary>
        IElement EvaluateAndSubscribe(IElement root, IClassifier context, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber);

        /// <summary>Evaluates in a context with variables and subscribes to the values read.</summary>
        IElement EvaluateAndSubscribe(IElement root, IClassifier context, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber);
    }
}
