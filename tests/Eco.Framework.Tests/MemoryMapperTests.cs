/*
 * Tests the in-memory store shared by two separate object spaces. Space builds a cache and a
 * persistence handler wired to it, around a given MemoryMapper. Objects created in one cache are
 * saved with UpdateDatabaseWithList, then reached in another cache through their ids and Fetch.
 * Other tests search the stored objects with retrieve conditions built from OCL by
 * TBoldOclPsService. Only a mapper shared between spaces lets one cache see what another saved.
 */
namespace Eco.Framework.Tests
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.MemoryPersistenceMapper;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>The in-memory store: multi links from stored single ends, deletes seen on a new fetch, conflicting saves refused.</summary>
    public class MemoryMapperTests
    {
        [Fact]
        public void ChangesDeletesAndConflictsReachTheOtherCache()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            // One mapper serves both spaces below, so it is the only state they share.
            var mapper = new MemoryMapper(model);
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature books = shelfClass.AllStructuralFeatures.GetItemByName("Books");
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            (CacheImpl first, TBoldSystemPersistenceHandler firstHandler) = Space(model, mapper);
            Locator shelf = first.CreateNewObject(shelfClass);
            Locator kept = first.CreateNewObject(bookClass);
            Locator gone = first.CreateNewObject(bookClass);
            // Each book gets State "In" and only its single Shelf end; the shelf's Books list is
            // never set directly.
            foreach (Locator book in new[] { kept, gone })
            {
                first.SetCurrentValue(book, state, "In");
                first.SetCurrentValue(book, shelfOfBook, shelf);
            }
            // The shelf and both books are saved in one call.
            firstHandler.UpdateDatabaseWithList(shelf, kept, gone);
            (CacheImpl second, TBoldSystemPersistenceHandler secondHandler) = Space(model, mapper);
            // Turns the first cache's id into a locator of the second cache. No member values are
            // loaded until Fetch.
            Locator shelfThere = second.GetEnsuredLocatorById(first.GetIdByLocator(shelf));
            // Only the Books member is fetched, named by its index in AllStructuralFeatures. A
            // count of 2 shows the multi link was built from the stored Shelf ends of the books.
            secondHandler.Fetch(new[] { shelfThere }, new[] { books.IndexInAllStructuralFeatures }, FetchStrategy.fsEager);
            Assert.Equal(2, ((IList)second.GetCurrentValue(shelfThere, books)).Count);

            // The kept book changes its State, and the gone book is marked Deleted and Modified.
            // Then both are saved together.
            first.SetCurrentValue(kept, state, "Out");
            first.SetExistenceState(gone, Eco.Cache.ExistenceState.Deleted);
            first.SetPersistenceState(gone, PersistenceState.Modified);
            firstHandler.UpdateDatabaseWithList(kept, gone);
            Locator keptThere = second.GetEnsuredLocatorById(first.GetIdByLocator(kept));
            Locator goneThere = second.GetEnsuredLocatorById(first.GetIdByLocator(gone));
            // A new fetch brings the second cache up to date: "Out" for the kept book, Deleted for
            // the other.
            secondHandler.Fetch(new[] { keptThere, goneThere }, new[] { state.IndexInAllStructuralFeatures }, FetchStrategy.fsEager);
            Assert.Equal("Out", second.GetCurrentValue(keptThere, state));
            Assert.Equal(Eco.Cache.ExistenceState.Deleted, second.GetExistenceState(goneThere));

            // The second cache edits kept from the "Out" it last fetched, while the first saves
            // "In" over it. The second save is then refused with OptimisticLockException, because
            // the stored value no longer matches what the second cache read.
            second.SetCurrentValue(keptThere, state, "Lost");
            first.SetCurrentValue(kept, state, "In");
            firstHandler.UpdateDatabaseWithList(kept);
            Assert.Throws<OptimisticLockException>(() => secondHandler.UpdateDatabaseWithList(keptThere));
        }

        [Fact]
        public void RetrieveConditionIsAnsweredFromTheStoredObjects()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            // Adds bool to the model as a simple type; the select body below is built from Boolean
            // comparisons.
            model.GetEnsuredSimpleType(typeof(bool));
            var mapper = new MemoryMapper(model);
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            (CacheImpl cache, TBoldSystemPersistenceHandler handler) = Space(model, mapper);
            var books = new List<Locator>();
            // Stores three books, "In", "Out" and "In", so the condition should match books 0 and
            // 2.
            foreach (string value in new[] { "In", "Out", "In" })
            {
                Locator book = cache.CreateNewObject(bookClass);
                cache.SetCurrentValue(book, state, value);
                books.Add(book);
            }
            handler.UpdateDatabaseWithList(books.ToArray());
            var ps = new TBoldOclPsService(model, new TBoldOclService(model));

            // State = 'In' holds for books 0 and 2, and no book is 'Lost', so the not clause
            // removes none.
            ArrayList found = handler.GetAllWithCondition(ps.CreateRetrieveCondition(null, null, "Book.allInstances->select(b | b.State = 'In' and not (b.State = 'Lost'))"), -1, 0);

            Assert.Equal(2, found.Count);
            Assert.Contains(books[0], found.Cast<Locator>());
            Assert.Contains(books[2], found.Cast<Locator>());
        }

        [Fact]
        public void EnumLiteralIsComparedWithTheStoredValue()
        {
            // Only the second stored book has a Green cover.
            ArrayList found = StoredBooks(out List<Locator> books, "Book.allInstances->select(b | b.Cover = Color::Green)");

            Assert.Same(books[1], Assert.Single(found));
        }

        [Fact]
        public void StringOperationsAreAnsweredFromTheStoredObjects()
        {
            // Worked through: "Out" has u as its second character, so it matches '_u%', its length
            // is 3, and its lower and upper forms are 'out' and 'OUT'. "In" already fails the
            // sqlLike test, so only books[1] remains.
            ArrayList found = StoredBooks(out List<Locator> books, "Book.allInstances->select(b | b.State.sqlLike('_u%') and b.State.length = 3 and b.State.toLower = 'out' and b.State.toUpper = 'OUT')");

            Assert.Same(books[1], Assert.Single(found));
        }

        /// <summary>Stores a red book that is in, a green one that is out and a red one that is in, then asks the store.</summary>
        private static ArrayList StoredBooks(out List<Locator> books, string query)
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            model.GetEnsuredSimpleType(typeof(bool));
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            (CacheImpl cache, TBoldSystemPersistenceHandler handler) = Space(model, new MemoryMapper(model));
            books = new List<Locator>();
            foreach (OclEnumTests.Color cover in new[] { OclEnumTests.Color.Red, OclEnumTests.Color.Green, OclEnumTests.Color.Red })
            {
                Locator book = cache.CreateNewObject(bookClass);
                cache.SetCurrentValue(book, bookClass.AllStructuralFeatures.GetItemByName("State"), cover == OclEnumTests.Color.Green ? "Out" : "In");
                cache.SetCurrentValue(book, bookClass.AllStructuralFeatures.GetItemByName("Cover"), cover);
                books.Add(book);
            }
            // All three books are saved before the query, so the condition is answered from stored
            // data.
            handler.UpdateDatabaseWithList(books.ToArray());
            var ps = new TBoldOclPsService(model, new TBoldOclService(model));
            return handler.GetAllWithCondition(ps.CreateRetrieveCondition(null, null, query), -1, 0);
        }

        /// <summary>
        /// Builds a new locator factory, a persistent cache and a handler, with the fetch,
        /// optimistic-lock and change handlers all bound to that one cache. The given mapper is the
        /// only part that two spaces can share.
        /// </summary>
        private static (CacheImpl, TBoldSystemPersistenceHandler) Space(EcoTypeSystem model, MemoryMapper mapper)
        {
            var factory = new DefaultLocatorFactoryImpl();
            // Persistent is set on the cache here; none of the non-persisting tests set it.
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator) { Persistent = true };
            factory.Owner = new DefaultFrontsidePolicy(cache, model, new EcoServiceProvider());
            var handler = new TBoldSystemPersistenceHandler(model)
            {
                Cache = cache,
                PersistenceMapper = mapper,
                FetchHandler = new TBoldFetchedBlockHandler { Cache = cache },
                OptimisticLockHandler = new TBoldOptimisticLockHandler { Cache = cache },
                ChangeHandler = new ChangeHandlerImpl(cache),
            };
            return (cache, handler);
        }
    }
}
