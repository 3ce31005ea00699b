/*
 * Stress test that runs 100000 iterations in parallel against the aggregated notification store.
 * Three of every five indices (i % 5 is 0, 1 or 2) add a message keyed "Test:{user.Id}:{i}" with
 * data i. The rest fetch and clear the ready messages at the same time. The ?. skips the call when
 * no NotificationManager singleton exists.
 */
using System.Linq;
using System.Threading.Tasks;
using Eco.Core.Tests;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Systems.Messaging.Notifications;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Shared.Localization;
using Eco.Shared.Utils;


namespace Eco.IntegrationTests.Tests.Tools
{
    [ChatCommandHandler]
    public static class ThreadSafetyCITests
    {
        [ChatSubCommand("Test", "Spams aggregated notifications to the given user.", "spamNotifications", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(false)]
        public static void SpamNotifications(User user)
        {
            Parallel.For(0, 100000, i =>
            {
                if (i % 5 < 3)
                    Singleton<NotificationManager>.Obj?.AggregatedNotifications.AddAggregatedMessage(user, $"Test:{user.Id}:{i}", i, -1000, MakeMsg);
                else
                    Singleton<NotificationManager>.Obj?.AggregatedNotifications.GetAndClearReadyAggregatedMessages().ToList();
            });
        }

        /// <summary>
        /// Builds the user's link and the sum of the int data, e.g. data 3 and 8 give ": 11";
        /// First() throws on no users.
        /// </summary>
        static LocString MakeMsg(System.Collections.Generic.IEnumerable<User> users, System.Collections.Generic.IEnumerable<object> data) => Localizer.NotLocalized($"{users.First().UILink()} : {data.Cast<int>().Sum()}");
    }
}
