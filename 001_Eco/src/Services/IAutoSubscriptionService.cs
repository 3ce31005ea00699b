namespace Eco.Services
{
    using System;
    using Eco.Subscription;

    /// <summary>Subscribes automatically to every value read while a context is open.</summary>
    public interface IAutoSubscriptionService
    {
        /// <summary>The subscriber of the open context, or null.</summary>
        ISubscriber ActiveSubscriber { get; }

        /// <summary>Opens a context for a subscriber; disposing it closes the context.</summary>
        IAutoSubscriptionContext StartSubscribe(ISubscriber subscriber);
    }

    /// <summary>An open auto-subscription context.</summary>
    public interface IAutoSubscriptionContext : IDisposable
    {
    }
}
