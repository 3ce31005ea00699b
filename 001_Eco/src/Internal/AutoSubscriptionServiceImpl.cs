namespace Eco.Internal
{
    using System.Collections.Generic;
    using Eco.Services;
    using Eco.Subscription;

    /// <summary>
    /// Keeps the subscriber that values read now get subscribed to. Contexts nest: closing one
    /// makes the subscriber of the enclosing context active again.
    /// </summary>
    public class AutoSubscriptionServiceImpl : IAutoSubscriptionService
    {
        private readonly Stack<ISubscriber> subscribers = new Stack<ISubscriber>();

        /// <summary>The subscriber of the innermost open context, or null.</summary>
        public ISubscriber ActiveSubscriber => subscribers.Count > 0 ? subscribers.Peek() : null;

        /// <summary>Opens a context for the subscriber (null: reads in it subscribe nothing).</summary>
        public IAutoSubscriptionContext StartSubscribe(ISubscriber subscriber)
        {
            subscribers.Push(subscriber);
            return new Context(this);
        }

        private sealed class Context : IAutoSubscriptionContext
        {
            private AutoSubscriptionServiceImpl owner;

            public Context(AutoSubscriptionServiceImpl owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                owner?.subscribers.Pop();
                owner = null;
            }
        }
    }
}
