namespace Eco.Core.Systems
{
    using System;
    using System.Collections.Concurrent;

    /// <summary>The registrar of each registered type.</summary>
    public static class Registrars
    {
        static readonly ConcurrentDictionary<Type, Registrar> registrars = new ConcurrentDictionary<Type, Registrar>();

        /// <summary>The registrar of <typeparamref name="T"/>, made on first use.</summary>
        public static Registrar<T> Get<T>() where T : IHasID => (Registrar<T>)registrars.GetOrAdd(typeof(T), _ => new Registrar<T>());

        /// <summary>The registrar that holds objects of the type: the one of the type itself or of its nearest base type that has one; null if none.</summary>
        public static Registrar GetByDerivedType(Type type)
        {
            for (var current = type; current != null; current = current.BaseType)
                if (registrars.TryGetValue(current, out var registrar)) return registrar;
            return null;
        }
    }
}
