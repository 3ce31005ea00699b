namespace Eco.Framework
{
    using System;
    using System.Collections.Generic;
    using Eco.ObjectRepresentation;

    /// <summary>A table of services by type.</summary>
    public class EcoServiceProvider : IEcoServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>Registers (or replaces) the service for a type.</summary>
        public void RegisterEcoService(Type serviceType, object service)
        {
            services[serviceType] = service;
        }

        /// <summary>The service for a type, or null.</summary>
        public object GetEcoService(Type serviceType)
        {
            services.TryGetValue(serviceType, out object service);
            return service;
        }

        /// <summary>The service for a type, or null.</summary>
        public object GetService(Type serviceType)
        {
            return GetEcoService(serviceType);
        }
    }
}
