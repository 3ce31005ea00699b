/*
 * Checks two registrar behaviours. First, an object added to the registrar of its base type can be
 * found through a reference made for its derived type. Second, a watcher sees existing entries,
 * later adds and removals only until its subscriptions are dropped.
 */
using Eco.Core.Properties;
using Eco.Core.Serialization.Internal;
using Eco.Core.Systems;
using Eco.Core.Utils;
using Xunit;

namespace Eco.Core.Tests
{
    public class RegistrarTests
    {
        class Town : IHasID { public int Id { get; set; } }
        class Village : Town { }
        class Watcher : ISubscriptions<ThreadSafeSubscriptions> { public ThreadSafeSubscriptions Subscriptions { get; } = new ThreadSafeSubscriptions(); }

        [Fact]
        public void AReferenceResolvesThroughTheRegistrarOfABaseType()
        {
            var village = new Village { Id = 7 };
            Registrars.Get<Town>().Add(village);
            var service = RegistrarObjectReferenceService.Instance;

            // The reference's text form names the derived type and the id. An unknown id fails
            // TryGetReferencedObject, and a type outside the registered hierarchy yields null.
            var reference = service.MakeReference(typeof(Village), service.GetId(village));
            Assert.Same(village, reference.GetReferencedObject());
            Assert.Equal($"Registrar:{typeof(Village).FullName}:7", reference.ToString());
            Assert.False(service.MakeReference(typeof(Village), 8).TryGetReferencedObject(out _));
            Assert.Null(service.MakeReference(typeof(string), 7).GetReferencedObject());
        }

        [Fact]
        public void CurrentAndFutureEntriesAreSeenUntilTheWatcherUnsubscribes()
        {
            var towns = new Registrar<Town>();
            var first = new Town { Id = 1 };
            towns.Add(first);
            var seen = new List<int>();
            var watcher = new Watcher();

            towns.OnCurrentAndFutureEntries<Town>((_, t) => seen.Add(t.Id), watcher, (_, t) => seen.Add(-t.Id));
            var second = new Town { Id = 2 };
            towns.Add(second);
            towns.Remove(first);
            watcher.Subscriptions.UnsubscribeAll();
            towns.Add(new Town { Id = 3 });
            towns.Remove(second);

            // Trace: entry 1 is reported when subscribing, 2 when it is added, and -1 by the
            // removal callback. After UnsubscribeAll, neither adding 3 nor removing 2 is reported,
            // though the registrar itself still changes.
            Assert.Equal(new[] { 1, 2, -1 }, seen);
            Assert.Equal(new[] { 3 }, towns.Select(t => t.Id));
        }
    }
}
