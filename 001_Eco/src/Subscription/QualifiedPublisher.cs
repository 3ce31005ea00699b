namespace Eco.Subscription
{
    using System;
    using System.Collections.Generic;

    /// <summary>Keeps subscribers per qualifier and notifies those of one qualifier.</summary>
    public class QualifiedPublisher
    {
        private readonly Dictionary<object, List<ISubscriber>> subscribers = new Dictionary<object, List<ISubscriber>>();

        /// <summary>Adds a subscriber for a qualifier.</summary>
        public void AddSubscription(object qualifier, ISubscriber subscriber)
        {
            if (subscriber == null)
            {
                return;
            }
            if (!subscribers.TryGetValue(qualifier ?? this, out List<ISubscriber> list))
            {
                list = new List<ISubscriber>();
                subscribers.Add(qualifier ?? this, list);
            }
            if (!list.Contains(subscriber))
            {
                list.Add(subscriber);
            }
        }

        /// <summary>Notifies the live subscribers of a qualifier and drops the dead ones.</summary>
        public void Send(object qualifier, object sender, EventArgs e)
        {
            if (!subscribers.TryGetValue(qualifier ?? this, out List<ISubscriber> list))
            {
                return;
            }
            list.RemoveAll(s => !s.IsAlive);
            foreach (ISubscriber subscriber in list.ToArray())
            {
                subscriber.Receive(sender, e);
            }
        }
    }
}
