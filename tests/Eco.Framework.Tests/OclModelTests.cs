/*
 * Each test gets a new instance, so the constructor builds a fresh library model with bool added,
 * an OCL service over it, and the Shelf class as context. The tests check the static types the
 * service gives to navigations, iterators and type operations. They also check model info and
 * read-only status for the derived BookCount, error positions, the node tree of a retrieve
 * condition, and the undo transactions around action evaluation.
 */
namespace Eco.Framework.Tests
{
    using System;
    using Eco.Internal;
    using Eco.Services;
    using Eco.Internal.Units;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;
    using static Eco.Framework.Tests.ReflectionReaderTests;

    /// <summary>Expressions over a model read from attributes are checked against its classes and members.</summary>
    public class OclModelTests
    {
        /// <summary>
        /// Records each call as one word followed by a space, so the call order can be compared as
        /// a single string.
        /// </summary>
        private sealed class UndoLog : IUndoService
        {
            public string Log = "";

            public void StartTransaction() => Log += "start ";

            public void CommitTransaction() => Log += "commit ";

            public void RollbackTransaction() => Log += "rollback ";
        }

        private readonly EcoTypeSystem model;
        private readonly TBoldOclService service;
        private readonly IClass shelf;

        public OclModelTests()
        {
            model = new ReflectionReader().Convert(typeof(LibrarySpace));
            model.GetEnsuredSimpleType(typeof(bool));
            service = new TBoldOclService(model);
            shelf = (IClass)model.GetClassifierByType(typeof(Shelf));
        }

        [Fact]
        public void NavigationIteratorsAndTypeOperationsTakeTheModelsTypes()
        {
            // size over a navigation has the model's int type.
            Assert.Same(model.GetClassifierByType(typeof(int)), service.ExpressionType("self.Books->size", shelf, true));
            // Navigating Shelf from a collection of books gives a collection of shelves, not a
            // single shelf.
            Assert.Same(shelf.CollectionType, service.ExpressionType("self.Books->select(b | b.State = 'In').Shelf", shelf, true));
            Assert.Same(shelf.CollectionType, service.ExpressionType("Book.allInstances()->collect(b | b.Shelf)", null, true));
            Assert.Same(model.GetClassifierByType(typeof(bool)), service.ExpressionType("self.Books->forAll(b | b.oclIsKindOf(Book))", shelf, true));
            // first() yields a single Book, so .Shelf and the cast are typed as the Shelf class
            // itself.
            Assert.Same(shelf, service.ExpressionType("self.Books->first().Shelf.oclAsType(Shelf)", shelf, true));

            IStructuralFeature bookCount = service.ExpressionModelInfo("self.BookCount", shelf, true);
            Assert.Equal("BookCount", bookCount.Name);
            Assert.True(service.ExpressionIsReadOnly("self.BookCount", shelf, true));
        }

        [Fact]
        public void ConstraintChecksAreBooleans()
        {
            IClassifier boolean = model.GetClassifierByType(typeof(bool));
            // self.constraints is typed as a collection of Booleans, so exists over it is Boolean
            // too.
            Assert.Same(boolean.CollectionType, service.ExpressionType("self.constraints", shelf, true));
            Assert.Same(boolean, service.ExpressionType("self.constraints->exists(k | not k)", shelf, true));
        }

        [Fact]
        public void UnknownMemberIsReportedAtItsPosition()
        {
            var error = Assert.ThrowsAny<EBoldOCLError>(() => service.ExpressionType("self.Bookz->size", shelf, true));
            Assert.Equal(BoldOclError.boeUnknownMember, error.Message);
            // Positions count from zero: in "self.Bookz->size", 's' is 0 and the dot is 4, so 5 is
            // where the unknown name begins.
            Assert.Equal(5, error.Position);
        }

        [Fact]
        public void RetrieveConditionIsBuiltAndRefusesDerivedMembers()
        {
            var ps = new TBoldOclPsService(model, service);
            // The condition becomes a tree: a select iteration with loop variable b, allInstances
            // as its source, and an equality of the member State with the string literal "In".
            var condition = (TBoldOclCondition)ps.CreateRetrieveCondition(null, null, "Book.allInstances()->select(b | b.State = 'In')");
            var select = Assert.IsType<TBoldOLWIteration>(condition.RootNode);
            Assert.Equal("select", select.OperationName);
            Assert.Equal("b", select.LoopVar.VariableName);
            Assert.Equal("allInstances", Assert.IsType<TBoldOLWOperation>(select.Args[0]).OperationName);
            var equal = Assert.IsType<TBoldOLWOperation>(select.Args[1]);
            Assert.Equal("State", Assert.IsType<TBoldOLWMember>(equal.Args[0]).MemberName);
            Assert.Equal("In", Assert.IsType<TBoldOLWStrLiteral>(equal.Args[1]).StrValue);
            // The condition records the Book class by its InternalIndex.
            Assert.Equal(((IClass)model.GetClassifierByType(typeof(Book))).InternalIndex, condition.ClassId);

            // A derived member such as BookCount cannot appear in a retrieve condition and is
            // refused when the condition is built.
            var derived = Assert.Throws<EBoldOclRunTimeError>(() => ps.CreateRetrieveCondition(null, null, "Shelf.allInstances()->select(s | s.BookCount > 1)"));
            Assert.Contains(BoldOclError.boeDerivedMemberNotAllowed, derived.Message);
        }

        [Fact]
        public void ActionRunsInAnUndoTransactionRolledBackOnError()
        {
            var undo = new UndoLog();
            service.set_UndoService(undo);
            var action = new TBoldActionService(model, service);
            // Each evaluation opens its own undo transaction: 2 * 3 commits, while 1 div 0 rolls
            // back.
            Assert.Equal(6, action.Evaluate("2 * 3").AsObject);
            var error = Assert.Throws<EBoldOclRunTimeError>(() => action.Evaluate("1 div 0"));
            Assert.Equal(BoldOclError.borteDivisionByZero, error.Message);
            // Error 2 in "1 div 0" is where div starts: '1' is 0 and the space is 1.
            Assert.Equal(2, error.Position);
            Assert.Equal("start commit start rollback ", undo.Log);
        }
    }
}
