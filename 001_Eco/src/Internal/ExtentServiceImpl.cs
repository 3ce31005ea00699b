namespace Eco.Internal
{
    using Eco.Cache;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>The objects of a class in the space's cache: those of the class and its subclasses that are not deleted.</summary>
    public class ExtentServiceImpl : IExtentService
    {
        private readonly CacheImpl cache;

        /// <summary>Sets the cache the objects are in.</summary>
        public ExtentServiceImpl(CacheImpl cache)
        {
            this.cache = cache;
        }

        /// <summary>All objects of a class and its subclasses.</summary>
        public IElementCollection AllInstances(IClass umlClass)
        {
            var found = new OclElementList(umlClass.CollectionType);
            foreach (Locator locator in cache.AllLocators)
            {
                if (cache.GetUmlClass(locator).ConformsTo(umlClass) && cache.GetExistenceState(locator) != ExistenceState.esDeleted)
                {
                    found.Add((IElement)locator);
                }
            }
            return found;
        }
    }
}
