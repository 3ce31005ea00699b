namespace Eco.Core.Properties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>Change notices of any object's properties: the object (or whoever changes it) fires them, watchers hear them.</summary>
    public static class PropertyChangedExtensions
    {
        sealed class Watch : IDisposable
        {
            public string Property;
            public Action<object, string> Callback;
            public List<Watch> Owner;
            public void Dispose() { lock (this.Owner) this.Owner.Remove(this); }
        }

        static readonly ConditionalWeakTable<object, List<Watch>> watches = new ConditionalWeakTable<object, List<Watch>>();

        /// <summary>Tells the watchers of <paramref name="source"/> that its property changed.</summary>
        public static void FirePropertyChanged(this object source, string propertyName)
        {
            if (!watches.TryGetValue(source, out var list)) return;
            Watch[] current;
            lock (list) current = list.Where(w => w.Property == null || w.Property == propertyName).ToArray();
            foreach (var watch in current) watch.Callback(source, propertyName);
        }

        /// <summary>Calls <paramref name="callback"/> when the property (any property, when null) of <paramref name="source"/> changes, until disposed.</summary>
        public static IDisposable WatchProperty(this object source, string propertyName, Action<object, string> callback)
        {
            var list = watches.GetValue(source, _ => new List<Watch>());
            var watch = new Watch { Property = propertyName, Callback = callback, Owner = list };
            lock (list) list.Add(watch);
            return watch;
        }

        /// <summary>The value of the named property (public or not) of <paramref name="source"/>.</summary>
        public static object GetPropertyValue(this object source, string propertyName) =>
            source.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(source);
    }
}
