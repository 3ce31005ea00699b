namespace Eco.Internal
{
    using Borland.Delphi;
    using Eco.Internal.CoreGate;
    using Eco.UmlRt;

    /// <summary>
    /// Makes the cache's locators: each is the front-side object of one cached object, served by
    /// the front-side policy set in <see cref="Owner"/> (set once the policy exists, as the policy
    /// needs the cache first).
    /// </summary>
    [TUnitName("Eco.Internal.DefaultCacheAndFrontsideLocator")]
    public class DefaultLocatorFactoryImpl
    {
        /// <summary>The front-side policy the locators use.</summary>
        public DefaultFrontsidePolicy Owner { get; set; }

        /// <summary>A new locator for an object of the class.</summary>
        public IDefaultCacheLocatorInternal CreateLocator(IClass umlClass)
        {
            return new TLocatorImpl(Owner, umlClass);
        }
    }
}
