namespace Eco.Core.Systems
{
    using System;
    using System.Collections.Concurrent;

    /// <summary>One <see cref="Registrar{T}"/> per type.</summary>
    public static class Registrars
    {
        static readonly ConcurrentDictionary<Type, object> registrars = new ConcurrentDictionary<Type, object>();

        public static Registrar<T> Get<T>() where T : class => (Registrar<T>)registrars.GetOrAdd(typeof(T), _ => new Registrar<T>());
    }
}
