using Mono.Cecil;

namespace Eco.Fody.Caching
{
    /// <summary>
    /// One kind of property caching: tells whether it can run on the module and weaves the
    /// properties it accepts.
    /// </summary>
    internal interface ICachedPropertyProcessor
    {
        /// <summary>
        /// True when the module references what this kind of caching needs.
        /// </summary>
        bool IsApplicable { get; }

        /// <summary>
        /// Imports the references the weave uses; called once, and only when applicable.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Weaves the cache for the property if this processor accepts it.
        /// </summary>
        bool TryCreateCachedProperty(PropertyDefinition property, out CachedProperty cachedProperty);
    }
}
