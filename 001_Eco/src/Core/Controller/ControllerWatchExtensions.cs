namespace Eco.Core.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Eco.Core.Properties;
    using Eco.Core.Utils;

    /// <summary>Keeps a controller up to date: watches events and properties for it and drops them all at once.</summary>
    public static class ControllerWatchExtensions
    {
        sealed class Unsubscriber : IDisposable
        {
            readonly Action action;
            public Unsubscriber(Action action) { this.action = action; }
            public void Dispose() => this.action();
        }

        static readonly ConditionalWeakTable<IController, List<IDisposable>> subscriptions = new ConditionalWeakTable<IController, List<IDisposable>>();

        static void Keep(IController controller, IDisposable subscription)
        {
            var list = subscriptions.GetValue(controller, _ => new List<IDisposable>());
            lock (list) list.Add(subscription);
        }

        /// <summary>Calls <paramref name="callback"/> with <paramref name="initial"/> now and with each argument the event raises.</summary>
        public static void WatchEventAndCall<T>(this IController controller, ThreadSafeAction<T> evt, Action<T> callback, T initial)
        {
            evt.Add(callback);
            Keep(controller, new Unsubscriber(() => evt.Remove(callback)));
            callback(initial);
        }

        /// <summary>Calls <paramref name="callback"/> when the property of <paramref name="source"/> changes, and when any property of its current value does.</summary>
        public static void WatchAllPropsOnProp(this IController controller, object source, string propertyName, Action<object, string> callback)
        {
            IDisposable inner = null;
            void Rehook()
            {
                inner?.Dispose();
                inner = source.GetPropertyValue(propertyName)?.WatchProperty(null, callback);
            }
            Rehook();
            Keep(controller, source.WatchProperty(propertyName, (s, p) => { Rehook(); callback(s, p); }));
            Keep(controller, new Unsubscriber(() => inner?.Dispose()));
        }

        /// <summary>Calls <paramref name="callback"/> now, when the property of <paramref name="source"/> changes, and when <paramref name="subPropertyName"/> of its current value does.</summary>
        public static void WatchPropOnPropAndCall(this IController controller, object source, string propertyName, string subPropertyName, Action callback)
        {
            IDisposable inner = null;
            void Rehook()
            {
                inner?.Dispose();
                inner = source.GetPropertyValue(propertyName)?.WatchProperty(subPropertyName, (_, _) => callback());
            }
            Rehook();
            Keep(controller, source.WatchProperty(propertyName, (_, _) => { Rehook(); callback(); }));
            Keep(controller, new Unsubscriber(() => inner?.Dispose()));
            callback();
        }

        /// <summary>Drops every watch made for the controller; with <paramref name="fireChanges"/>, its watchers are then told that everything changed.</summary>
        public static void UnsubscribeAll(this IController controller, bool fireChanges)
        {
            if (!subscriptions.TryGetValue(controller, out var list)) return;
            IDisposable[] current;
            lock (list) { current = list.ToArray(); list.Clear(); }
            foreach (var subscription in current) subscription.Dispose();
            if (fireChanges) controller.FirePropertyChanged(null);
        }
    }
}
