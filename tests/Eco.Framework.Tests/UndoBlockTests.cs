/*
 * Drives the undo handler of an undo component wired over a plain cache. Named checkpoints open
 * blocks whose changes can be undone, redone and merged, and nested transactions roll back level
 * by level. A deleted object comes back when its block is undone, and a move on an ordered
 * association end is reversed. Space puts the front side policy on the plain cache; UndoableSpace
 * puts it on the undoable cache and registers the auto-subscription and undo services, which the
 * delete and move tests go through.
 */
namespace Eco.Framework.Tests
{
    using System;
    using System.Linq;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.Internal.Units;
    using Eco.MemoryPersistenceMapper;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Named undo blocks are undone and redone, merge when nothing between them depends on them, keep their order otherwise, and bring deleted objects back.</summary>
    public class UndoBlockTests
    {
        [Fact]
        public void BlocksUndoRedoAndMerge()
        {
            (ICache undoable, TBoldUndoHandler handler, IClass bookClass, IStructuralFeature state) = Space();
            Locator first = undoable.CreateNewObject(bookClass);
            Locator second = undoable.CreateNewObject(bookClass);
            undoable.SetCurrentValue(first, state, "In");

            // Each change after a checkpoint belongs to that named block until the next
            // checkpoint: lend holds first=Out, other holds second=In, and lost holds first=Lost.
            handler.SetCheckPoint("lend");
            undoable.SetCurrentValue(first, state, "Out");
            handler.SetCheckPoint("other");
            undoable.SetCurrentValue(second, state, "In");
            handler.SetCheckPoint("lost");
            undoable.SetCurrentValue(first, state, "Lost");
            TBoldUndoBlockList list = handler.UndoList;

            // Both lend and lost change first's State, so the test expects lost not to be movable
            // to lend's place. It can still be merged into lend, because the block between them,
            // other, touches only second.
            Assert.False(list.CanMoveBlock(list.IndexOf("lost"), list.IndexOf("lend")));
            Assert.True(list.CanMergeBlock(list.IndexOf("lost"), list.IndexOf("lend")));
            // After the merge, lost's change belongs to lend and lost is gone from the list, so
            // undoing lend takes first from Lost all the way back to In.
            list.MergeBlocks("lend", "lost");
            Assert.Equal(-1, list.IndexOf("lost"));
            handler.UndoBlock("lend");
            Assert.Equal("In", undoable.GetCurrentValue(first, state));
            // second keeps In because it was changed in block other, which stays applied.
            Assert.Equal("In", undoable.GetCurrentValue(second, state));
            handler.RedoBlock("lend");
            Assert.Equal("Lost", undoable.GetCurrentValue(first, state));
            handler.SetCheckPoint("found");
            undoable.SetCurrentValue(first, state, "In");
            // The new block found changes first's State after lend, so the test expects undoing
            // lend on its own to throw.
            Assert.Throws<InvalidOperationException>(() => handler.UndoBlock("lend"));
        }

        [Fact]
        public void InnerRollbackPutsBackOnlyTheInnerChanges()
        {
            (ICache undoable, TBoldUndoHandler handler, IClass bookClass, IStructuralFeature state) = Space();
            Locator book = undoable.CreateNewObject(bookClass);
            undoable.SetCurrentValue(book, state, "In");

            // Each rollback undoes only the changes since the matching StartTransaction: Lost goes
            // back to Out, then Out to In, and a third rollback with none open throws.
            handler.StartTransaction();
            undoable.SetCurrentValue(book, state, "Out");
            handler.StartTransaction();
            undoable.SetCurrentValue(book, state, "Lost");
            handler.RollbackTransaction();
            Assert.Equal("Out", undoable.GetCurrentValue(book, state));
            handler.RollbackTransaction();
            Assert.Equal("In", undoable.GetCurrentValue(book, state));
            Assert.Throws<InvalidOperationException>(() => handler.RollbackTransaction());
        }

        [Fact]
        public void DeletedNewObjectIsRefusedAndItsUndoneBlockBringsItBack()
        {
            (EcoTypeSystem model, CacheImpl cache, UndoImpl undo, DefaultFrontsidePolicy _) = UndoableSpace(typeof(ReflectionReaderTests.LibrarySpace));
            var handler = (TBoldUndoHandler)undo.get_UndoService();
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            Locator book = undo.get_UndoableCache().CreateNewObject(bookClass);
            cache.SetCurrentValue(book, state, "In");

            handler.SetCheckPoint("drop");
            ((IObject)book).Delete();
            // Deleting through the object interface takes the book out of the cache, and a second
            // delete is refused with the constant message for deleted objects.
            Assert.False(cache.Contains(book));
            var refused = Assert.Throws<InvalidOperationException>(() => ((IObject)book).Delete());
            Assert.Equal(BORepresentationConst.sCannotDeleteDeletedObject, refused.Message);
            // Undoing the drop block puts the book back in the cache with the State it had at the
            // checkpoint.
            handler.UndoBlock("drop");
            Assert.True(cache.Contains(book));
            Assert.Equal("In", cache.GetCurrentValue(book, state));
        }

        [Fact]
        public void UndoingAMoveOnAnOrderedEndOfSavedObjectsPutsBackTheOrder()
        {
            (EcoTypeSystem model, CacheImpl cache, UndoImpl undo, DefaultFrontsidePolicy frontside) = UndoableSpace(typeof(FrontsideTests.TeamSpace));
            var handler = (TBoldUndoHandler)undo.get_UndoService();
            // The cache is made persistent and given a persistence handler with an in-memory
            // mapper, so the team and players are saved before the move and the undo works on
            // saved objects rather than new ones.
            cache.Persistent = true;
            var persistence = new TBoldSystemPersistenceHandler(model) { Cache = cache, PersistenceMapper = new MemoryMapper(model), FetchHandler = new TBoldFetchedBlockHandler { Cache = cache } };
            frontside.PersistenceHandler = persistence;
            // Creates an object of the given model class through the undoable cache; the cast
            // relies on the returned locator being the object instance itself.
            IObjectInstance New(Type type) => (IObjectInstance)undo.get_UndoableCache().CreateNewObject((IClass)model.GetClassifierByType(type));
            IObjectInstance team = New(typeof(FrontsideTests.Team));
            var players = (TBoldObjectListPropertyAdapter)team.Properties["Players"];
            IObjectInstance[] made = { New(typeof(FrontsideTests.Player)), New(typeof(FrontsideTests.Player)), New(typeof(FrontsideTests.Player)) };
            foreach (IObjectInstance player in made)
            {
                players.Add(player);
            }
            persistence.UpdateDatabaseWithList(made.Append(team).Cast<Locator>().ToArray());
            // Maps the players list, in its current order, to each player's index in made; before
            // the move this gives 0, 1, 2.
            int[] Order() => players.Cast<object>().Select(o => Array.IndexOf(made, o)).ToArray();

            handler.SetCheckPoint("move");
            // Moving index 2 to index 0 shifts the others down, so 0, 1, 2 becomes 2, 0, 1; undo
            // restores 0, 1, 2 and redo gives 2, 0, 1 again.
            players.Move(2, 0);
            Assert.Equal(new[] { 2, 0, 1 }, Order());
            handler.UndoBlock("move");
            Assert.Equal(new[] { 0, 1, 2 }, Order());
            handler.RedoBlock("move");
            Assert.Equal(new[] { 2, 0, 1 }, Order());
        }

        /// <summary>A space of the model whose front side works through the undoable cache, with the undo service registered.</summary>
        private static (EcoTypeSystem, CacheImpl, UndoImpl, DefaultFrontsidePolicy) UndoableSpace(Type spaceType)
        {
            // set_Cache runs before get_UndoableCache is read for the front side policy. The
            // factory gets its owner after the cache already holds CreateLocator, but before any
            // object is created. Activate follows once the cache and object provider are set.
            EcoTypeSystem model = new ReflectionReader().Convert(spaceType);
            var services = new EcoServiceProvider();
            services.RegisterEcoService(typeof(IAutoSubscriptionService), new AutoSubscriptionServiceImpl());
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            var undo = new UndoImpl(model);
            undo.set_Cache(cache);
            factory.Owner = new DefaultFrontsidePolicy(undo.get_UndoableCache(), model, services);
            undo.set_ObjectRepresentationProvider(factory.Owner);
            undo.Activate();
            // The undo service is registered after Activate; it is the same handler the tests cast
            // to TBoldUndoHandler.
            services.RegisterEcoService(typeof(IUndoService), undo.get_UndoService());
            return (model, cache, undo, factory.Owner);
        }

        /// <summary>
        /// Unlike UndoableSpace, the front side policy here sits on the plain cache with an empty
        /// service provider, and only the pieces the block tests use are returned.
        /// </summary>
        private static (ICache, TBoldUndoHandler, IClass, IStructuralFeature) Space()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            factory.Owner = new DefaultFrontsidePolicy(cache, model, new EcoServiceProvider());
            var undo = new UndoImpl(model);
            undo.set_Cache(cache);
            undo.set_ObjectRepresentationProvider(factory.Owner);
            undo.Activate();
            ICache undoable = undo.get_UndoableCache();
            var handler = (TBoldUndoHandler)undo.get_UndoService();
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            return (undoable, handler, bookClass, state);
        }
    }
}
