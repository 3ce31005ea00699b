/*
 * Reuses the Team and Player model of FrontsideTests and fills a team's Players list with three
 * named players. It subscribes a counter to the middle player's Name, moves the first list entry
 * to the end, and renames the subscribed player. It then checks the new order, that each player
 * still appears once, that the moved player's Team link still points back, and that the counter
 * was notified exactly once.
 */
namespace Eco.Framework.Tests
{
    using System;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;
    using static Eco.Framework.Tests.FrontsideTests;

    /// <summary>A list of linked objects: a moved object stands once at its new place, and subscribers hear of member changes.</summary>
    public class ObjectListTests
    {
        /// <summary>
        /// Counts calls to Receive and always reports itself alive.
        /// </summary>
        private sealed class Counter : ISubscriber
        {
            public int Told;

            public bool IsAlive => true;

            public void Receive(object sender, EventArgs e) => Told++;
        }

        [Fact]
        public void MovedObjectStandsOnceAndSubscriberIsTold()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(TeamSpace));
            var services = new EcoServiceProvider();
            services.RegisterEcoService(typeof(IAutoSubscriptionService), new AutoSubscriptionServiceImpl());
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            factory.Owner = new DefaultFrontsidePolicy(cache, model, services);
            IObjectInstance team = New(cache, model, typeof(Team));
            // The Players property is cast to its list adapter class, which offers Add and Move.
            var players = (TBoldObjectListPropertyAdapter)team.Properties["Players"];
            IObjectInstance[] made = new IObjectInstance[3];
            for (int i = 0; i < made.Length; i++)
            {
                made[i] = New(cache, model, typeof(Player));
                made[i].Properties["Name"].AsObject = "P" + i;
                players.Add(made[i]);
            }
            var counter = new Counter();
            // Only made[1]'s Name is subscribed, so renames of other players must not reach the
            // counter.
            made[1].Properties["Name"].SubscribeToValue(counter);

            // Moving index 0 to index 2 turns P0, P1, P2 into P1, P2, P0.
            players.Move(0, 2);
            // A single rename after the move must give exactly one notification.
            made[1].Properties["Name"].AsObject = "Q";

            IObjectList list = players;
            Assert.Equal(3, list.Count);
            Assert.Same(made[1], list[0]);
            Assert.Same(made[2], list[1]);
            Assert.Same(made[0], list[2]);
            // The moved player's Team, unwrapped through ILoopBack, must still be the same team
            // object.
            Assert.Same(team, ((ILoopBack)made[0].Properties["Team"].AsObject).AsIObject());
            Assert.Equal(1, counter.Told);
        }

        /// <summary>
        /// Same steps as NewObject in FrontsideTests: LoopbackValid is called before the locator is
        /// returned as an IObjectInstance.
        /// </summary>
        private static IObjectInstance New(ICache cache, EcoTypeSystem model, Type type)
        {
            Locator locator = cache.CreateNewObject((IClass)model.GetClassifierByType(type));
            ((IContent)locator).LoopbackValid();
            return (IObjectInstance)locator;
        }
    }
}
