namespace Eco.Subscription
{
    using System;

    /// <summary>Receives change notifications.</summary>
    public interface ISubscriber
    {
        /// <summary>Whether the subscriber still wants notifications.</summary>
        bool IsAlive { get; }

        /// <summary>Called when a subscribed element changes.</summary>
        void Receive(object sender, EventArgs e);
    }
}
