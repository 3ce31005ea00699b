namespace Eco.Framework.Tests
{
    using Eco.Internal;
    using Eco.Internal.Units;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;
    using static Eco.Framework.Tests.ReflectionReaderTests;

    /// <summary>Expressions over a model read from attributes are checked against its classes and members.</summary>
    public class OclModelTests
    {
        private sealed class NoNullType : IPredefinedTypes
        {
            public IClassifier NullType => null;
        }

        private readonly EcoTypeSystem model;
        private readonly TBoldOclService service;
        private readonly IClass shelf;

        public OclModelTests()
        {
            model = new ReflectionReader().Convert(typeof(LibrarySpace));
            model.GetEnsuredSimpleType(typeof(bool));
            model.PredefinedTypes = new NoNullType();
            service = new TBoldOclService(model);
            shelf = (IClass)model.GetClassifierByType(typeof(Shelf));
        }

        [Fact]
        public void NavigationIteratorsAndTypeOperationsTakeTheModelsTypes()
        {
            Assert.Same(model.GetClassifierByType(typeof(int)), service.ExpressionType("self.Books->size", shelf, true));
            Assert.Same(shelf.CollectionType, service.ExpressionType("self.Books->select(b | b.State = 'In').Shelf", shelf, true));
            Assert.Same(shelf.CollectionType, service.ExpressionType("Book.allInstances()->collect(b | b.Shelf)", null, true));
            Assert.Same(model.GetClassifierByType(typeof(bool)), service.ExpressionType("self.Books->forAll(b | b.oclIsKindOf(Book))", shelf, true));
            Assert.Same(shelf, service.ExpressionType("self.Books->first().Shelf.oclAsType(Shelf)", shelf, true));

            IStructuralFeature bookCount = service.ExpressionModelInfo("self.BookCount", shelf, true);
            Assert.Equal("BookCount", bookCount.Name);
            Assert.True(service.ExpressionIsReadOnly("self.BookCount", shelf, true));
        }

        [Fact]
        public void UnknownMemberIsReportedAtItsPosition()
        {
            var error = Assert.ThrowsAny<EBoldOCLError>(() => service.ExpressionType("self.Bookz->size", shelf, true));
            Assert.Equal(BoldOclError.boeUnknownMember, error.Message);
            Assert.Equal(5, error.Position);
        }
    }
}
