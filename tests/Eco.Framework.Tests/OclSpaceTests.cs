/*
 * Builds a model of baskets and items from UML attributes on nested classes, wires a cache,
 * frontside policy and OCL service by hand, and checks what OCL expressions give over the objects.
 * The model is read through BasketSpace, whose package attribute leads to Basket and Item. The
 * test creates objects through New, links them through the association, and then evaluates and
 * subscribes to expressions. Derived members, extents, a decimal sum and a class constraint are
 * all checked on the same cache.
 */
namespace Eco.Framework.Tests
{
    using System;
    using System.Collections.Generic;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlCodeAttributes;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Expressions over objects of a cache: derived members, subscriptions, extents, decimals and constraints.</summary>
    public class OclSpaceTests
    {
        /// <summary>
        /// Carries nothing but the package attribute; the model reader at the start of the test
        /// starts from this type.
        /// </summary>
        [EcoSpacePackage(typeof(BasketPackage))]
        public class BasketSpace
        {
        }

        [UmlElement("Package")]
        [UmlMetaAttribute("ownedElement", typeof(Basket))]
        [UmlMetaAttribute("ownedElement", typeof(Item))]
        public class BasketPackage
        {
            [UmlElement("Association")]
            public class BasketItems
            {
            }
        }

        [UmlElement]
        public class Basket : FrontsideTests.Frontend
        {
            public Basket(IContent content) : base(content)
            {
            }

            /// <summary>
            /// Index 0 and Index 1 on the same association make Items and Basket its two ends, so
            /// setting an item's Basket also puts the item in that basket's Items, which the size
            /// checks in the test rely on.
            /// </summary>
            [UmlElement(Index = 0)]
            [UmlMetaAttribute("association", typeof(BasketPackage.BasketItems), Index = 0)]
            [UmlMetaAttribute("multiplicity", "0..*")]
            public IList<Item> Items { get; set; }

            /// <summary>
            /// Counts the items priced above 1; with prices 0.5, 2 and 3 this gives 2.
            /// </summary>
            [UmlElement(Index = 1)]
            [UmlTaggedValue("Eco.DerivationOCL", "self.Items->select(i | i.Price > 1)->size")]
            public int Dear { get; set; }
        }

        /// <summary>
        /// The text before the equals sign names the constraint Priced; the test reads its result
        /// as the first element of self.constraints.
        /// </summary>
        [UmlElement]
        [UmlMetaAttribute("constraint", "Priced=self.Price > 0")]
        public class Item : FrontsideTests.Frontend
        {
            public Item(IContent content) : base(content)
            {
            }

            [UmlElement(Index = 0)]
            public decimal Price { get; set; }

            [UmlElement(Index = 1)]
            [UmlMetaAttribute("association", typeof(BasketPackage.BasketItems), Index = 1)]
            public Basket Basket { get; set; }
        }

        /// <summary>
        /// Counts each notification, so the test can see that a change to an input of a derived
        /// member reached its subscriber.
        /// </summary>
        private sealed class Counter : ISubscriber
        {
            public int Told;

            public bool IsAlive => true;

            public void Receive(object sender, EventArgs e) => Told++;
        }

        [Fact]
        public void DerivedMemberFollowsItsInputsAndTellsItsSubscribers()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(BasketSpace));
            var services = new EcoServiceProvider();
            var variables = new VariableFactoryServiceImpl(model);
            var subscriptions = new AutoSubscriptionServiceImpl();
            services.RegisterEcoService(typeof(IVariableFactoryService), variables);
            services.RegisterEcoService(typeof(IAutoSubscriptionService), subscriptions);
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            var policy = new DefaultFrontsidePolicy(cache, model, services);
            // The cache needs the factory's CreateLocator, and the policy needs the cache, so the
            // factory gets its owner only after both exist.
            factory.Owner = policy;
            var ocl = new TBoldOclService(model);
            ocl.set_AutoSubscriptionService(subscriptions);
            ocl.set_VariableFactory(variables);
            ocl.set_ExtentService(new ExtentServiceImpl(cache));
            // Derived members such as Dear are computed through this OCL service from their tagged
            // expressions.
            policy.DerivedMemberManager = new OclDerivedMemberManager(ocl);
            policy.PersistenceHandler = new TBoldSystemPersistenceHandler(model) { Cache = cache };
            IObjectInstance basket = New(cache, model, typeof(Basket));
            var items = new List<IObjectInstance>();
            foreach (decimal price in new[] { 0.5m, 2m, 3m })
            {
                IObjectInstance item = New(cache, model, typeof(Item));
                item.Properties["Price"].AsObject = price;
                // Sets the single-valued end of the association, which fills the basket's Items.
                item.Properties["Basket"].AsObject = basket.AsObject;
                items.Add(item);
            }
            var counter = new Counter();

            // Prices 0.5, 2 and 3 leave two items above 1, so Dear is 2, and the counter is
            // subscribed to it.
            Assert.Equal(2, ocl.EvaluateAndSubscribe(basket, "self.Dear", counter, null).AsObject);
            // Raising 0.5 to 4 puts all three items above 1, which must reach the counter and give
            // Dear 3.
            items[0].Properties["Price"].AsObject = 4m;

            Assert.True(counter.Told > 0);
            Assert.Equal(3, basket.Properties["Dear"].AsObject);
            // The sum runs over the current prices: 4 + 2 + 3 = 9.
            Assert.Equal(9m, ocl.Evaluate(basket, "self.Items.Price->sum").AsObject);
            // A null context is enough here, because allInstances names the class directly.
            Assert.Equal(3, ocl.Evaluate(null, "Item.allInstances->size").AsObject);
            Assert.Equal(3, ocl.Evaluate(basket.Properties["Items"], "self->size").AsObject);
            // Feeds the result of one evaluation back in as the context of another.
            Assert.Equal(3, ocl.Evaluate(ocl.Evaluate(null, "Item.allInstances"), "self->size").AsObject);
            // A price of 0 fails Price > 0, so the Priced check comes out false.
            items[1].Properties["Price"].AsObject = 0m;
            var checks = (IElementCollection)ocl.Evaluate(items[1], "self.constraints");
            Assert.Equal(false, checks[0].AsObject);
        }

        private static IObjectInstance New(ICache cache, EcoTypeSystem model, Type type)
        {
            // The same locator is used as IContent and as IObjectInstance, so the factory's
            // locators must implement both interfaces.
            Locator locator = cache.CreateNewObject((IClass)model.GetClassifierByType(type));
            ((IContent)locator).LoopbackValid();
            return (IObjectInstance)locator;
        }
    }
}
