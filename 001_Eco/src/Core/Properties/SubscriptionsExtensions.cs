namespace Eco.Core.Properties
{
    using System;
    using Eco.Core.Utils;

    public static class SubscriptionsExtensions
    {
        /// <summary>Adds the handler to the event and keeps the subscription, so that <see cref="ThreadSafeSubscriptions.UnsubscribeAll"/> removes it.</summary>
        public static void WatchEvent<A, B>(this ISubscriptions<ThreadSafeSubscriptions> owner, ThreadSafeAction<A, B> evt, Action<A, B> handler)
        {
            evt.Add(handler);
            owner.Subscriptions.Add(new ActionSubscription { Event = evt, Handler = handler });
        }
    }
}
