namespace Eco.Core.Properties
{
    using System;
    using System.Collections.Generic;

    /// <summary>Event subscriptions that may be added and ended from any thread.</summary>
    public class ThreadSafeSubscriptions
    {
        readonly List<IDisposable> subscriptions = new List<IDisposable>();

        public void Add(IDisposable subscription) { lock (this.subscriptions) this.subscriptions.Add(subscription); }

        /// <summary>Ends every subscription added so far.</summary>
        public void UnsubscribeAll()
        {
            IDisposable[] ending;
            lock (this.subscriptions) { ending = this.subscriptions.ToArray(); this.subscriptions.Clear(); }
            foreach (var subscription in ending) subscription.Dispose();
        }
    }
}
