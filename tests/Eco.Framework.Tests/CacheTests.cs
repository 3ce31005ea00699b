// The framework's units start one another from their class constructors; begun on several threads at once, Mono can crash there.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Eco.Framework.Tests
{
    using System;
    using System.Collections;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>The cache keeps both ends of a link in step and refuses values of the wrong type.</summary>
    public class CacheTests
    {
        [Fact]
        public void SettingTheSingleEndUpdatesTheListAtTheOtherEnd()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            var factory = new DefaultLocatorFactoryImpl();
            // The cache takes the factory's CreateLocator, and the policy needs the cache. So the
            // factory's Owner is set only once the cache exists, and before any object is created.
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            factory.Owner = new DefaultFrontsidePolicy(cache, model, new EcoServiceProvider());
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature books = shelfClass.AllStructuralFeatures.GetItemByName("Books");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            Locator shelf = cache.CreateNewObject(shelfClass);
            Locator first = cache.CreateNewObject(bookClass);
            Locator second = cache.CreateNewObject(bookClass);

            // Both books are linked through their single Shelf end, then the first is unlinked.
            // The shelf's Books list must follow each step, ending with only the second book.
            cache.SetCurrentValue(first, shelfOfBook, shelf);
            cache.SetCurrentValue(second, shelfOfBook, shelf);
            cache.SetCurrentValue(first, shelfOfBook, null);

            var list = (IList)cache.GetCurrentValue(shelf, books);
            Assert.Equal(1, list.Count);
            Assert.Same(second, list[0]);
            // Linking changed the second book's Shelf member, so that member now reports Modified.
            Assert.Equal(PersistenceState.Modified, cache.GetMemberPersistenceState(second, shelfOfBook));
            // State takes strings in the other library tests; an int is refused with
            // ArgumentException rather than stored.
            Assert.Throws<ArgumentException>(() => cache.SetCurrentValue(first, state, 5));
        }
    }
}
