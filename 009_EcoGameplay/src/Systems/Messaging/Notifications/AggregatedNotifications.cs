namespace Eco.Gameplay.Systems.Messaging.Notifications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;

    /// <summary>
    /// Gathers messages of one kind for a while and sends them as one: the first message under a key starts the delay,
    /// later ones add their user and object, and once the delay is over one text is made from all of them.
    /// Safe to use from many threads.
    /// </summary>
    public class AggregatedNotifications
    {
        class Pending
        {
            public DateTime Due;
            public readonly List<User> Users = new List<User>();
            public readonly List<object> Objects = new List<object>();
            public Func<IEnumerable<User>, IEnumerable<object>, LocString> Format;
        }

        readonly Dictionary<string, Pending> pending = new Dictionary<string, Pending>();

        /// <summary>Adds a message for <paramref name="user"/> under <paramref name="key"/>, due <paramref name="delaySeconds"/> after the key's first message.</summary>
        public void AddAggregatedMessage(User user, string key, object obj, int delaySeconds, Func<IEnumerable<User>, IEnumerable<object>, LocString> format)
        {
            lock (this.pending)
            {
                if (!this.pending.TryGetValue(key, out var entry)) this.pending[key] = entry = new Pending { Due = DateTime.UtcNow.AddSeconds(delaySeconds), Format = format };
                if (!entry.Users.Contains(user)) entry.Users.Add(user);
                entry.Objects.Add(obj);
            }
        }

        /// <summary>Takes the messages that are due: for each, its users and the text made of everything gathered.</summary>
        public List<(List<User> Users, LocString Message)> GetAndClearReadyAggregatedMessages()
        {
            List<Pending> ready;
            lock (this.pending)
            {
                var now = DateTime.UtcNow;
                var keys = this.pending.Where(entry => entry.Value.Due <= now).Select(entry => entry.Key).ToList();
                ready = keys.Select(key => this.pending[key]).ToList();
                keys.ForEach(key => this.pending.Remove(key));
            }
            return ready.Select(entry => (entry.Users, entry.Format(entry.Users, entry.Objects))).ToList();
        }
    }
}
