namespace Eco.Core.Controller
{
    using System.Collections;
    using System.Collections.Generic;
    using Eco.Core.Properties;

    /// <summary>A synced dictionary property of a controller: each change is announced as a change of that property.</summary>
    public class ControllerDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();
        readonly IController owner;
        readonly string propertyName;

        public ControllerDictionary(IController owner, string propertyName)
        {
            this.owner = owner;
            this.propertyName = propertyName;
        }

        public TValue this[TKey key] { get { lock (this.items) return this.items[key]; } }

        public TValue GetOrDefault(TKey key) { lock (this.items) return this.items.TryGetValue(key, out var value) ? value : default; }

        /// <summary>Sets the value under the key and tells the owner's watchers.</summary>
        public void SetItem(TKey key, TValue value)
        {
            lock (this.items) this.items[key] = value;
            this.owner.FirePropertyChanged(this.propertyName);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { lock (this.items) return new List<KeyValuePair<TKey, TValue>>(this.items).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
