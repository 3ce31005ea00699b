namespace Eco.Subscription
{
    /// <summary>
    /// The two subscribers of a subscribed evaluation: one told when a value read changes, one told
    /// when the evaluation must subscribe again.
    /// </summary>
    public class SubscriberPair
    {
        /// <summary>A pair with no subscribers.</summary>
        public static readonly SubscriberPair Empty = new SubscriberPair(null, null);

        /// <summary>A pair of subscribers.</summary>
        public SubscriberPair(ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber)
        {
            ValueChangeSubscriber = valueChangeSubscriber;
            ResubscribeSubscriber = resubscribeSubscriber;
        }

        /// <summary>Told when a value read changes.</summary>
        public ISubscriber ValueChangeSubscriber { get; }

        /// <summary>Told when the evaluation must subscribe again.</summary>
        public ISubscriber ResubscribeSubscriber { get; }
    }
}
