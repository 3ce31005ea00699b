/*
 * Defines two small models purely through attributes and converts each with ReflectionReader. The
 * library model declares a shelf-to-books association, a derived count, an enum-typed member, a
 * trigger method and a state machine in XML. Its test checks that both association ends are
 * linked, multiplicities and collection types are set, the derived attribute is marked, and the
 * transition's trigger and guard are resolved. The stray model refers from Reader to Book, which
 * its package does not own, and the reader records an error in Errors while still returning a
 * model.
 */
namespace Eco.Framework.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Internal;
    using Eco.UmlCodeAttributes;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>The model is read from attributes; a reference to a class outside the model is the reader's error.</summary>
    public class ReflectionReaderTests
    {
        [EcoSpacePackage(typeof(LibraryPackage))]
        public class LibrarySpace
        {
        }

        [UmlElement("Package")]
        [UmlMetaAttribute("ownedElement", typeof(Shelf))]
        [UmlMetaAttribute("ownedElement", typeof(Book))]
        public class LibraryPackage
        {
            /// <summary>
            /// Shelf.Books names this association by type with Index = 0, while Book.Shelf names it
            /// by string. The test shows the two ends coming out as each other's opposites.
            /// </summary>
            [UmlElement("Association")]
            public class ShelfBooks
            {
            }
        }

        [UmlElement]
        public class Shelf
        {
            [UmlElement]
            [UmlMetaAttribute("association", typeof(LibraryPackage.ShelfBooks), Index = 0)]
            [UmlMetaAttribute("multiplicity", "0..*")]
            public IList<Book> Books { get; set; }

            [UmlElement]
            [UmlTaggedValue("Eco.DerivationOCL", "self.Books->size")]
            public int BookCount { get; set; }
        }

        [UmlElement]
        [StateMachine(@"<StateMachine Name=""Book"" StateAttribute=""State""><Vertexes>
<Vertex Kind=""VertexKindInitialState"" Name=""Start"" /><Vertex Kind=""VertexKindState"" Name=""In"" /><Vertex Kind=""VertexKindState"" Name=""Out"" /></Vertexes>
<Transitions><Transition Source=""Start"" Target=""In"" /><Transition Source=""In"" Target=""Out"" Trigger=""Lend""><Guard>self.Shelf-&gt;notEmpty</Guard></Transition></Transitions></StateMachine>")]
        public class Book
        {
            [UmlElement]
            [UmlTaggedValue("Eco.IsStateAttribute", "true")]
            public string State { get; set; }

            [UmlElement]
            [UmlMetaAttribute("association", "ShelfBooks")]
            public Shelf Shelf { get; set; }

            [UmlElement]
            public OclEnumTests.Color Cover { get; set; }

            [UmlElement]
            [UmlTaggedValue("Eco.IsTrigger", "true")]
            public void Lend()
            {
            }
        }

        [EcoSpacePackage(typeof(StrayPackage))]
        public class StraySpace
        {
        }

        [UmlElement("Package")]
        [UmlMetaAttribute("ownedElement", typeof(Reader))]
        public class StrayPackage
        {
        }

        /// <summary>
        /// Favourite points to Book, which StrayPackage does not list as an owned element.
        /// </summary>
        [UmlElement]
        public class Reader
        {
            [UmlElement]
            public Book Favourite { get; set; }
        }

        [Fact]
        public void ReadsClassesEndsDerivedMemberAndStateMachine()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(LibrarySpace));

            Assert.Empty(model.Errors);
            var shelf = (UmlClass)model.GetClassifierByType(typeof(Shelf));
            var book = (UmlClass)model.GetClassifierByType(typeof(Book));
            var books = (IAssociationEnd)shelf.Features.GetItemByName("Books");
            var onShelf = (IAssociationEnd)book.Features.GetItemByName("Shelf");
            Assert.Same(onShelf, books.OppositeEnd);
            Assert.Same(book, books.Class_);
            Assert.False(books.Multiplicity.IsSingle);
            Assert.True(onShelf.Multiplicity.IsSingle);
            // A multi-valued end is typed as the target class's collection type.
            Assert.Same(book.CollectionType, books.Type_);
            Assert.True(((IAttribute)shelf.Features.GetItemByName("BookCount")).IsDerived);
            // The index counts from 0 over all of Book's structural features, and the Shelf end
            // lands at 1.
            Assert.Equal(1, onShelf.IndexInAllStructuralFeatures);
            ITransition lend = book.StateMachine.GetVertexByPartialName("In").Outgoing.Cast<ITransition>().Single();
            Assert.Equal("Lend", lend.Trigger.Name);
            Assert.Equal("self.Shelf->notEmpty", lend.Guard.Body);
            // An int-to-long converter is found even though this test installs none itself.
            Assert.NotNull(model.GetConverter(typeof(int), typeof(long), false));
        }

        [Fact]
        public void EndToClassOutsideTheModelIsReported()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(StraySpace));

            // The check matches the error key's name within the recorded error text.
            Assert.Contains(model.Errors, e => e.Contains("sClassNotInIncludedPackage"));
        }
    }
}
