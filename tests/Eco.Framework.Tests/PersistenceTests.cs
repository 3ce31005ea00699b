/*
 * Saves objects from one cache into a MemoryMapper, then fetches them into a second cache that
 * shares only the model and the mapper. Data reaching the second cache must therefore have gone
 * through the mapper. Space wires up a cache, a locator factory, a frontside policy with an
 * auto-subscription service, and a persistence handler with a fetch handler. The tests check that
 * an attribute and a single link survive the round trip, and that an ordered many-valued end comes
 * back in link order, including after an in-memory move.
 */
namespace Eco.Framework.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.MemoryPersistenceMapper;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Persistence;
    using Eco.Services;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Objects saved from one cache are fetched, with their links, into another.</summary>
    public class PersistenceTests
    {
        [Fact]
        public void SavedObjectsAreFetchedIntoAnotherCache()
        {
            // The model is read from the attribute-defined library classes in
            // ReflectionReaderTests, which give Book its State attribute and its Shelf end.
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            var mapper = new MemoryMapper(model);
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            (CacheImpl first, TBoldSystemPersistenceHandler firstHandler) = Space(model, mapper);
            Locator shelf = first.CreateNewObject(shelfClass);
            Locator book = first.CreateNewObject(bookClass);
            // Both the attribute and the link are set from the book side only; the shelf's Books
            // end is never touched directly.
            first.SetCurrentValue(book, state, "Out");
            first.SetCurrentValue(book, shelfOfBook, shelf);

            // Shelf and book are saved in one call. Afterwards, the book's id is storable and its
            // State member is Current in the first cache.
            firstHandler.UpdateDatabaseWithList(shelf, book);

            ObjectId bookId = first.GetIdByLocator(book);
            Assert.True(bookId.IsStorable);
            Assert.Equal(PersistenceState.Current, first.GetMemberPersistenceState(book, state));
            (CacheImpl second, TBoldSystemPersistenceHandler secondHandler) = Space(model, mapper);
            // GetEnsuredLocatorById makes a locator for the id in the second cache. The eager
            // Fetch is given no member indexes, yet State and the Shelf link are available
            // afterwards, as the next assertions check.
            Locator fetched = second.GetEnsuredLocatorById(bookId);
            secondHandler.Fetch(new[] { fetched }, new int[0], FetchStrategy.fsEager);
            Assert.Equal("Out", second.GetCurrentValue(fetched, state));
            // The link is compared by id, because each cache holds its own locator for the same
            // shelf.
            Assert.Equal(first.GetIdByLocator(shelf), second.GetIdByLocator((Locator)second.GetCurrentValue(fetched, shelfOfBook)));
        }

        [Fact]
        public void OrderedEndIsFetchedInLinkOrderAlsoAfterAMove()
        {
            // TeamSpace comes from FrontsideTests. The test relies on the team's first structural
            // feature being its Players end.
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(FrontsideTests.TeamSpace));
            var mapper = new MemoryMapper(model);
            (CacheImpl first, TBoldSystemPersistenceHandler firstHandler) = Space(model, mapper);
            var all = new List<Locator>();
            // New creates an object in the first cache, marks its content valid through
            // LoopbackValid, and keeps the locator in all so that each save writes every object.
            IObjectInstance New(Type type)
            {
                all.Add(first.CreateNewObject((IClass)model.GetClassifierByType(type)));
                ((IContent)all[all.Count - 1]).LoopbackValid();
                return (IObjectInstance)all[all.Count - 1];
            }
            IObjectInstance[] made = { New(typeof(FrontsideTests.Player)), New(typeof(FrontsideTests.Player)), New(typeof(FrontsideTests.Player)) };
            IObjectInstance team = New(typeof(FrontsideTests.Team));
            IStructuralFeature playersEnd = team.UmlClass.AllStructuralFeatures[0];
            // Keys maps locators to their id keys, so lists from different caches can be compared.
            object[] Keys(CacheImpl cache, IEnumerable list) => list.Cast<Locator>().Select(l => cache.GetIdByLocator(l).Key).ToArray();
            // Each call saves every object and fetches the team into a brand-new cache, asking for
            // member 0. The returned keys therefore reflect only what the mapper stored.
            object[] SavedAndFetched()
            {
                firstHandler.UpdateDatabaseWithList(all.ToArray());
                (CacheImpl second, TBoldSystemPersistenceHandler secondHandler) = Space(model, mapper);
                Locator teamThere = second.GetEnsuredLocatorById(first.GetIdByLocator((Locator)team));
                secondHandler.Fetch(new[] { teamThere }, new[] { 0 }, FetchStrategy.fsEager);
                return Keys(second, (IList)second.GetCurrentValue(teamThere, playersEnd));
            }
            var players = (TBoldObjectListPropertyAdapter)team.Properties["Players"];
            Assert.Empty(SavedAndFetched());

            // made[2] is linked from the player side and made[0] from the team side, and the
            // fetched order is made[2], made[0]. Links keep the order in which they were made,
            // whichever end made them.
            made[2].Properties["Team"].AsObject = team.AsObject;
            players.Add(made[0]);
            Assert.Equal(Keys(first, new[] { made[2], made[0] }), SavedAndFetched());
            made[1].Properties["Team"].AsObject = team.AsObject;
            Assert.Equal(Keys(first, new[] { made[2], made[0], made[1] }), SavedAndFetched());
            // Move(2, 0) brings the third entry to the front: made[2], made[0], made[1] becomes
            // made[1], made[2], made[0]. The fetch must return that same order.
            players.Move(2, 0);
            Assert.Equal(Keys(first, new[] { made[1], made[2], made[0] }), Keys(first, players));
            Assert.Equal(Keys(first, new[] { made[1], made[2], made[0] }), SavedAndFetched());
        }

        /// <summary>
        /// The factory's CreateLocator is handed to the cache before factory.Owner is set, and the
        /// handler can only be attached through factory.Owner after the policy exists. The fetch
        /// handler shares the same cache as the persistence handler.
        /// </summary>
        private static (CacheImpl, TBoldSystemPersistenceHandler) Space(EcoTypeSystem model, IPersistenceMapper mapper)
        {
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator) { Persistent = true };
            var services = new EcoServiceProvider();
            services.RegisterEcoService(typeof(IAutoSubscriptionService), new AutoSubscriptionServiceImpl());
            factory.Owner = new DefaultFrontsidePolicy(cache, model, services);
            var handler = new TBoldSystemPersistenceHandler(model)
            {
                Cache = cache,
                PersistenceMapper = mapper,
                FetchHandler = new TBoldFetchedBlockHandler { Cache = cache },
            };
            factory.Owner.PersistenceHandler = handler;
            return (cache, handler);
        }
    }
}
