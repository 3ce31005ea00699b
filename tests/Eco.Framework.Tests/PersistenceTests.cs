namespace Eco.Framework.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.MemoryPersistenceMapper;
    using Eco.Persistence;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Objects saved from one cache are fetched, with their links, into another.</summary>
    public class PersistenceTests
    {
        [Fact]
        public void SavedObjectsAreFetchedIntoAnotherCache()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            var mapper = new MemoryMapper(model);
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            (CacheImpl first, TBoldSystemPersistenceHandler firstHandler) = Space(model, mapper);
            Locator shelf = first.CreateNewObject(shelfClass);
            Locator book = first.CreateNewObject(bookClass);
            first.SetCurrentValue(book, state, "Out");
            first.SetCurrentValue(book, shelfOfBook, shelf);

            firstHandler.UpdateDatabaseWithList(shelf, book);

            ObjectId bookId = first.GetIdByLocator(book);
            Assert.True(bookId.IsStorable);
            Assert.Equal(PersistenceState.Current, first.GetMemberPersistenceState(book, state));
            (CacheImpl second, TBoldSystemPersistenceHandler secondHandler) = Space(model, mapper);
            Locator fetched = second.GetEnsuredLocatorById(bookId);
            secondHandler.Fetch(new[] { fetched }, new int[0], FetchStrategy.fsEager);
            Assert.Equal("Out", second.GetCurrentValue(fetched, state));
            Assert.Equal(first.GetIdByLocator(shelf), second.GetIdByLocator((Locator)second.GetCurrentValue(fetched, shelfOfBook)));
        }

        private static (CacheImpl, TBoldSystemPersistenceHandler) Space(EcoTypeSystem model, IPersistenceMapper mapper)
        {
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator) { Persistent = true };
            factory.Owner = new DefaultFrontsidePolicy(cache, model, new EcoServiceProvider());
            var handler = new TBoldSystemPersistenceHandler(model)
            {
                Cache = cache,
                PersistenceMapper = mapper,
                FetchHandler = new TBoldFetchedBlockHandler { Cache = cache },
            };
            return (cache, handler);
        }
    }
}
