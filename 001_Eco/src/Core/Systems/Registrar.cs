namespace Eco.Core.Systems
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;

    /// <summary>The objects of one type (and the types derived from it), by id. Adding and removing runs <see cref="Callbacks"/>.</summary>
    public class Registrar : ITrackedList
    {
        readonly ConcurrentDictionary<int, IHasID> objects = new ConcurrentDictionary<int, IHasID>();

        public Registrar(Type type) { this.Type = type; }

        /// <summary>The type the objects are, or derive from.</summary>
        public Type Type { get; }

        public TrackingCallbacks Callbacks { get; set; } = new TrackingCallbacks();

        public int Count => this.objects.Count;

        /// <summary>Takes every object out, without callbacks (for a fresh world).</summary>
        public void Clear() => this.objects.Clear();

        /// <summary>The object with the id, or null.</summary>
        public object GetById(int id) => this.objects.TryGetValue(id, out var obj) ? obj : null;

        /// <summary>Adds the object; false if another object has its id already.</summary>
        public bool Add(IHasID obj)
        {
            if (!this.Type.IsInstanceOfType(obj)) throw new ArgumentException($"{obj.GetType().Name} is not a {this.Type.Name}.", nameof(obj));
            if (!this.objects.TryAdd(obj.Id, obj)) return false;
            this.Callbacks.OnAdd.Invoke(null, obj);
            return true;
        }

        /// <summary>Removes the object; false if it was not in the registrar.</summary>
        public bool Remove(IHasID obj)
        {
            if (!this.objects.TryGetValue(obj.Id, out var held) || held != obj || !this.objects.TryRemove(obj.Id, out _)) return false;
            this.Callbacks.OnRemove.Invoke(null, obj);
            return true;
        }

        /// <summary>The objects, in id order.</summary>
        protected IEnumerable<IHasID> Objects => this.objects.OrderBy(pair => pair.Key).Select(pair => pair.Value);

        public IEnumerator GetEnumerator() => this.Objects.GetEnumerator();
    }
}
