namespace Eco.Internal
{
    using Borland.Delphi;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;

    /// <summary>The binding of a variable the caller passes in with the expression.</summary>
    [TUnitName("Eco.Internal.BoldOclClasses")]
    public class TBoldOclExternalVariableBinding : TBoldOclVariableBinding
    {
        /// <summary>The caller's variable.</summary>
        public IExternalVariable Variable;

        /// <summary>Subscribes to the variable's value.</summary>
        public override void Subscribe(ISubscriber Subscriber)
        {
            Variable?.Element?.SubscribeToValue(Subscriber);
        }
    }
}
