/*
 * Builds an undo component over a plain cache and checks that rolling back a transaction restores
 * both ends of a link and an attribute changed through the undoable cache.
 */
namespace Eco.Framework.Tests
{
    using System.Collections;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.Services;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>A rolled-back transaction puts back every member changed through the undoable cache.</summary>
    public class UndoTests
    {
        [Fact]
        public void RollbackRestoresLinksAndAttributes()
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
            IUndoService service = undo.get_UndoService();
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            IStructuralFeature books = shelfClass.AllStructuralFeatures.GetItemByName("Books");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            Locator shelf = undoable.CreateNewObject(shelfClass);
            Locator book = undoable.CreateNewObject(bookClass);
            // This State is set before StartTransaction, so the rollback returns it to In rather
            // than to no value.
            undoable.SetCurrentValue(book, state, "In");

            service.StartTransaction();
            // Only the Book's Shelf end is set, yet the test expects the Shelf's Books end to be
            // emptied by the rollback as well.
            undoable.SetCurrentValue(book, shelfOfBook, shelf);
            undoable.SetCurrentValue(book, state, "Out");
            service.RollbackTransaction();

            Assert.Null(undoable.GetCurrentValue(book, shelfOfBook));
            Assert.Equal(0, ((IList)undoable.GetCurrentValue(shelf, books)).Count);
            Assert.Equal("In", undoable.GetCurrentValue(book, state));
            // The test expects the undo list to still hold the book after the rollback.
            Assert.True(((TBoldUndoHandler)service).UndoList.Contains(book));
        }
    }
}
