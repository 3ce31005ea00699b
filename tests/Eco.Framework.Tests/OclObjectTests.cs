/*
 * Evaluates OCL against objects built by hand rather than by a cache. Obj holds one property per
 * structural feature of its class: a Many list for collection-typed members, and a Value
 * otherwise. Value records its subscribers so a test can see what an evaluation subscribed to. The
 * constructor builds one shelf and three books with states Out, In and Out, links each book both
 * ways, and keeps the first as lent. The tests cover navigation and iterators, nil comparison,
 * subscription, the action language and derived elements.
 */
namespace Eco.Framework.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Eco.Internal;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;
    using static Eco.Framework.Tests.ReflectionReaderTests;

    /// <summary>Expressions are evaluated on objects of the model: navigation, iterators, object equality, nil and subscription.</summary>
    public class OclObjectTests
    {
        /// <summary>
        /// Answers every subscription request with itself and has no active subscriber; Dispose
        /// does nothing.
        /// </summary>
        private sealed class Subscriptions : IAutoSubscriptionService, IAutoSubscriptionContext
        {
            public ISubscriber ActiveSubscriber => null;

            public IAutoSubscriptionContext StartSubscribe(ISubscriber subscriber) => this;

            public void Dispose()
            {
            }
        }

        private sealed class UndoLog : IUndoService
        {
            public string Log = "";

            public void StartTransaction() => Log += "start ";

            public void CommitTransaction() => Log += "commit ";

            public void RollbackTransaction() => Log += "rollback ";
        }

        private sealed class Subscriber : ISubscriber
        {
            public bool IsAlive => true;

            public void Receive(object sender, EventArgs e)
            {
            }
        }

        /// <summary>A member value of an object (attribute or single link) that records its subscribers.</summary>
        private sealed class Value : IProperty
        {
            /// <summary>
            /// Filled only by SubscribeToValue; the subscription test reads it.
            /// </summary>
            public readonly List<ISubscriber> Subscribers = new List<ISubscriber>();

            public Value(IStructuralFeature feature, object value)
            {
                StructuralFeature = feature;
                AsObject = value;
            }

            public IStructuralFeature StructuralFeature { get; }

            public object AsObject { get; set; }

            /// <summary>
            /// Depends on the current value: an IObject gives ObjectType, and anything else, null
            /// included, gives Primitive.
            /// </summary>
            public ContentType ContentType => AsObject is IObject ? ContentType.ObjectType : ContentType.Primitive;

            public IClassifier UmlType => StructuralFeature.Type_;

            public bool ReadOnly => false;

            public bool Mutable => true;

            /// <summary>
            /// Copies the other element's value; a null element clears this one.
            /// </summary>
            public void Assign(IElement element) => AsObject = element?.AsObject;

            public IElement CloneValue(bool readOnly) => new Value(StructuralFeature, AsObject);

            public IElementCollection GetAsCollection() => null;

            /// <summary>
            /// Compares values with object.Equals, so two nulls count as equal.
            /// </summary>
            public bool IsEqual(IElement element) => Equals(AsObject, element?.AsObject);

            public int GetIsEqualHashCode() => AsObject?.GetHashCode() ?? 0;

            public void SubscribeToValue(ISubscriber subscriber) => Subscribers.Add(subscriber);
        }

        /// <summary>A multi link of an object.</summary>
        private sealed class Many : OclElementList, IProperty
        {
            /// <summary>
            /// The cast needs a collection-typed feature; Obj creates a Many only for such
            /// features.
            /// </summary>
            public Many(IStructuralFeature feature) : base((ICollectionType)feature.Type_)
            {
                StructuralFeature = feature;
            }

            public IStructuralFeature StructuralFeature { get; }
        }

        private sealed class Obj : IObjectInstance, IPropertyCollection
        {
            private readonly Dictionary<string, IProperty> properties = new Dictionary<string, IProperty>();

            public Obj(IClass umlClass)
            {
                UmlClass = umlClass;
                for (int i = 0; i < umlClass.AllStructuralFeatures.Count; i++)
                {
                    IStructuralFeature feature = umlClass.AllStructuralFeatures[i];
                    // Properties are keyed by feature name and start empty: no values in Value, no
                    // items in Many.
                    properties[feature.Name] = feature.Type_ is ICollectionType ? (IProperty)new Many(feature) : new Value(feature, null);
                }
            }

            public IClass UmlClass { get; }

            public IEcoServiceProvider ServiceProvider => null;

            public IPropertyCollection Properties => this;

            public IObjectInstance ObjectInstance => this;

            /// <summary>
            /// The object is its own value and cannot be overwritten.
            /// </summary>
            public object AsObject { get => this; set => throw new InvalidOperationException(); }

            public ContentType ContentType => ContentType.ObjectType;

            public IClassifier UmlType => UmlClass;

            public bool ReadOnly => true;

            public bool Mutable => false;

            public int Count => properties.Count;

            /// <summary>
            /// Lookup by position is not supported. By name or feature, the dictionary throws
            /// KeyNotFoundException for an unknown name.
            /// </summary>
            public IProperty this[int index] => throw new NotSupportedException();

            public IProperty this[string name] => properties[name];

            public IProperty this[IStructuralFeature feature] => properties[feature.Name];

            public IObject AsIObject() => this;

            public void Delete()
            {
            }

            public void Assign(IElement element) => throw new InvalidOperationException();

            public IElement CloneValue(bool readOnly) => this;

            public IElementCollection GetAsCollection() => null;

            /// <summary>
            /// Object equality is reference identity with the other element's value.
            /// </summary>
            public bool IsEqual(IElement element) => ReferenceEquals(this, element?.AsObject);

            public int GetIsEqualHashCode() => GetHashCode();

            public void SubscribeToValue(ISubscriber subscriber)
            {
            }

            public IEnumerator GetEnumerator() => properties.Values.GetEnumerator();
        }

        private readonly TBoldOclService service;
        private readonly Obj shelf;
        private readonly Obj lent;

        public OclObjectTests()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(LibrarySpace));
            model.GetEnsuredSimpleType(typeof(bool));
            service = new TBoldOclService(model);
            service.set_AutoSubscriptionService(new Subscriptions());
            shelf = new Obj((IClass)model.GetClassifierByType(typeof(Shelf)));
            IClass book = (IClass)model.GetClassifierByType(typeof(Book));
            foreach (string state in new[] { "Out", "In", "Out" })
            {
                Obj b = new Obj(book);
                ((Value)b["State"]).AsObject = state;
                ((Value)b["Shelf"]).AsObject = shelf;
                ((Many)shelf["Books"]).Add(b);
                // Keeps only the first book, whose State is "Out".
                lent = lent ?? b;
            }
        }

        private object Eval(string ocl)
        {
            return service.Evaluate(shelf, ocl).AsObject;
        }

        [Fact]
        public void NavigationAndIteratorsWorkOnObjects()
        {
            // The shelf's Books list holds all three books in creation order.
            Assert.Equal(3, Eval("self.Books->size"));
            Assert.Equal(2, Eval("self.Books->select(b | b.State = 'Out')->size()"));
            Assert.Equal(1, Eval("self.Books->reject(b | b.State = 'Out')->size()"));
            // Without a named variable, State refers to each book in turn; the result is still the
            // two "Out" books.
            Assert.Equal(2, Eval("self.Books->select(State = 'Out')->size"));
            // Ordering by State puts "In" before "Out", so the first book after ordering has State
            // "In".
            Assert.Equal("In", Eval("self.Books->orderBy(b | b.State)->first().State"));
            // States Out, In, Out collapse to a set of two.
            Assert.Equal(2, Eval("self.Books.State->asSet()->size()"));
            Assert.Equal(true, Eval("self.Books->forAll(b | b.Shelf = self and b.oclIsKindOf(Book))"));
            Assert.Equal(false, Eval("self.Books->exists(b | b.State = 'Lost')"));
            // With no ordering, first() is the first book added, which is lent.
            Assert.Same(lent, service.Evaluate(shelf, "self.Books->first()").AsObject);
        }

        [Fact]
        public void LinkComparesWithNil()
        {
            ((Value)lent["Shelf"]).AsObject = null;
            Assert.Equal(1, Eval("self.Books->select(b | b.Shelf = nil)->size"));
            Assert.Equal(2, Eval("self.Books->select(b | b.Shelf <> nil)->size"));
        }

        [Fact]
        public void SubscribedEvaluationSubscribesToTheMembersItReads()
        {
            var subscriber = new Subscriber();
            // Reading State on lent must leave the subscriber in that Value's Subscribers list.
            IElement state = service.EvaluateAndSubscribe(lent, "self.State", subscriber, subscriber);
            Assert.Equal("Out", state.AsObject);
            Assert.Contains(subscriber, ((Value)lent["State"]).Subscribers);
        }

        [Fact]
        public void ActionLanguageChangesAnObjectInsideATransaction()
        {
            var undo = new UndoLog();
            service.set_UndoService(undo);
            var action = new TBoldActionService(((IClass)shelf.UmlClass).TypeSystem, service);
            // first() is lent, so the assignment changes its State from "Out" to "In" inside one
            // committed transaction.
            action.Execute(shelf, "self.Books->first().State := 'In'");
            Assert.Equal("In", ((Value)lent["State"]).AsObject);
            Assert.Equal("start commit ", undo.Log);
            // Plain Evaluate does not accept := and fails with the undefined-operation error.
            var error = Assert.ThrowsAny<EBoldOCLError>(() => service.Evaluate(shelf, "self.Books->first().State := 'Out'"));
            Assert.Equal(Eco.Internal.Units.BoldOclError.boeUndefinedOperation, error.Message);
        }

        [Fact]
        public void DerivedElementFollowsItsInputs()
        {
            // Two books are "Out" at first. After lent is set to "In", reading the same element
            // again gives 1.
            IElement count = service.GetDerivedElement(shelf, "self.Books->select(b | b.State = 'Out')->size");
            Assert.Equal(2, count.AsObject);
            ((Value)lent["State"]).AsObject = "In";
            Assert.Equal(1, count.AsObject);
        }
    }
}
