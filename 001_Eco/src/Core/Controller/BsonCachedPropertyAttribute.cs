using System;

namespace Eco.Core.Controller
{
    /// <summary>
    /// Put by the build-time weaver on a synced property: names the companion property that holds
    /// its value already serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BsonCachedPropertyAttribute : Attribute
    {
        /// <summary>
        /// Names the companion property.
        /// </summary>
        public BsonCachedPropertyAttribute(string cachedPropertyName)
        {
            this.CachedPropertyName = cachedPropertyName;
        }

        /// <summary>
        /// The name of the companion property, e.g. CachedHealth for Health.
        /// </summary>
        public string CachedPropertyName { get; }
    }
}
