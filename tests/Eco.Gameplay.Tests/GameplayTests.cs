/*
 * Tests chat commands, inventories, save and load, the admin API token, Twitch toggling, world
 * objects and notifications, each inside its own GameplayRun. The assembly attribute turns off
 * parallel runs for the whole test assembly, civics tests included. Those tests share static
 * managers and the process-wide current directory that GameplayRun switches.
 */
using Eco.Core.Plugins;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Systems.Messaging.Notifications;
using Eco.Mods.TechTree;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eco.Gameplay.Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// Text of the user's newest notification, used to read command replies and messages.
        /// </summary>
        static string LastMessage(User user) => user.Notifications.Last().Text;

        [Fact]
        public async Task ChatCommandRunsWithItsArgumentsAndRepliesToTheUser()
        {
            using var run = new GameplayRun();
            var admin = GameplayRun.LoggedIn("Admin");
            // The give command takes an item name and a count separated by a comma, and its reply
            // reaches the admin as a notification.
            await run.Chat.ReceiveChatAsync(admin, "/give LogItem, 25");
            Assert.Equal(25, admin.Inventory.TotalNumberOfItems(typeof(LogItem)));
            Assert.Equal("Gave you 25 LogItem.", LastMessage(admin));
            // '/GIVE log' still matches despite the case, resolves 'log' to LogItem, and with no
            // count adds one, so 25 becomes 26.
            await run.Chat.ReceiveChatAsync(admin, "/GIVE log");
            Assert.Equal(26, admin.Inventory.TotalNumberOfItems(typeof(LogItem)));
        }

        static class EchoCommands
        {
            /// <summary>
            /// A subcommand of a Test group, allowed for devs and admins, that sends its text back
            /// to the caller.
            /// </summary>
            [ChatSubCommand("Test", "Repeats the text.", ChatAuthorizationLevel.DevOrAdmin)]
            public static void Echo(IChatClient client, string text) => client.Msg(Localizer.DoStr(text));
        }

        [Fact]
        public async Task ChatRefusesUsersBelowTheLevelAndAnswersBadLines()
        {
            using var run = new GameplayRun();
            var player = GameplayRun.LoggedIn("Someone");
            // A non-admin is refused the give command and gets nothing; an unknown command gets an
            // error-style reply that names it.
            await run.Chat.ReceiveChatAsync(player, "/give LogItem, 5");
            Assert.True(player.Inventory.IsEmpty);
            Assert.Contains("not authorized", LastMessage(player));
            await run.Chat.ReceiveChatAsync(player, "/nosuchcommand");
            Assert.Equal(NotificationStyle.Error, player.Notifications.Last().Style);
            Assert.Contains("Unknown command '/nosuchcommand'", LastMessage(player));
            var admin = GameplayRun.LoggedIn("Admin");
            // A count that does not parse as Int32 is reported by its parameter name.
            await run.Chat.ReceiveChatAsync(admin, "/give LogItem, many");
            Assert.Contains("not a valid Int32 for 'count'", LastMessage(admin));
            run.Chat.AddCommandHandler(typeof(EchoCommands));
            // The group name alone lists its subcommands with usage and help text. The echo call
            // collapses the double space, so the text arrives as 'hello there'.
            await run.Chat.ReceiveChatAsync(admin, "/test");
            Assert.Contains("/Test Echo text - Repeats the text.", LastMessage(admin));
            await run.Chat.ReceiveChatAsync(admin, "/Test echo hello  there");
            Assert.Equal("hello there", LastMessage(admin));
            await run.Chat.ReceiveChatAsync(player, "/Test echo hello");
            Assert.Contains("not authorized", LastMessage(player));
            // A line without a slash is ordinary chat and reaches other users prefixed with the
            // sender's name.
            await run.Chat.ReceiveChatAsync(player, "hello");
            Assert.Equal("Someone: hello", LastMessage(admin));
        }

        [Fact]
        public async Task InventoryKeepsItsItemsOverASaveAndLoad()
        {
            using var run = new GameplayRun();
            var user = GameplayRun.LoggedIn("Keeper");
            // 45 logs in and 5 out leaves 40, which the test expects in 2 toolbar stacks. After
            // the save is flushed, Restart reloads users, and the loaded user is a new object with
            // the same 40 logs.
            Assert.True(user.Inventory.TryAddItems(typeof(LogItem), 45));
            Assert.True(user.Inventory.TryRemoveItems(typeof(LogItem), 5));
            Assert.Equal(2, user.Inventory.Toolbar.NonEmptyStacks.Count());
            await StorageManager.UnlockSaveAndFlushAsync();

            run.Restart();
            var loaded = UserManager.FindUserByName("Keeper");
            Assert.NotSame(user, loaded);
            Assert.Equal(40, loaded.Inventory.TotalNumberOfItems(typeof(LogItem)));
        }

        [Fact]
        public void AdminApiTokenStandsForTheFirstAdminUser()
        {
            using var run = new GameplayRun();
            // No token is configured at first, and after one is set, lookups still fail until the
            // Admin user exists. Then the right token returns that user and a wrong one fails;
            // Admin counts as admin because GameplayRun.Restart adds that name to the config.
            Assert.False(UserManager.Obj.VerifyAndLookUpUser("server", "", "actor").Success);
            UserManager.Config.APIAdminAuthToken = "secret";
            Assert.False(UserManager.Obj.VerifyAndLookUpUser("server", "secret", "actor").Success);
            var admin = GameplayRun.LoggedIn("Admin");
            Assert.False(UserManager.Obj.VerifyAndLookUpUser("server", "guess", "actor").Success);
            Assert.Same(admin, UserManager.Obj.VerifyAndLookUpUser("server", "secret", "actor").Val);
        }

        [Fact]
        public void InventoryRefusesWhatDoesNotFitOrIsNotThere()
        {
            using var run = new GameplayRun();
            var inventory = GameplayRun.LoggedIn("Full").Inventory;
            // 34 * 20 + 1 = 681 logs do not fit, and the refused add leaves the inventory empty,
            // so adding is all or nothing. Removing 4 of 3 fails and keeps all 3.
            Assert.False(inventory.TryAddItems(typeof(LogItem), 34 * 20 + 1));
            Assert.True(inventory.IsEmpty);
            Assert.True(inventory.TryAddItems(typeof(LogItem), 3));
            Assert.False(inventory.TryRemoveItems(typeof(LogItem), 4));
            Assert.Equal(3, inventory.TotalNumberOfItems(typeof(LogItem)));
            // A dynamic inventory takes all 45 logs, split over 3 stacks.
            var grows = new DynamicInventory();
            Assert.True(grows.TryAddItems(typeof(LogItem), 45));
            Assert.Equal(3, grows.NonEmptyStacks.Count());
        }

        [Fact]
        public void TwitchToggleIsAnnouncedOnceAndCountsWhenTheServerSubscribed()
        {
            using var run = new GameplayRun();
            var streamer = GameplayRun.LoggedIn("Streamer");
            streamer.TwitchId = "1234";
            var changes = new List<bool>();
            // The Twitch event is static, so the listener is removed before the asserts; enabling
            // twice reports one change.
            Action<User, bool> listener = (user, on) => changes.Add(on);
            Player.OnTwitchEnableStateChange.Add(listener);
            streamer.Player.SetTwitchEnabled(true);
            streamer.Player.SetTwitchEnabled(true);
            Player.OnTwitchEnableStateChange.Remove(listener);
            Assert.Equal(new[] { true }, changes);
            // Enabling on the player alone does not count the streamer. After enabling on the
            // server, the streamer is the one Twitch user, and logging out drops the count back to
            // 0.
            Assert.Equal(0, UserManager.TwitchStreamerCount);
            streamer.Player.SetTwitchEnabledOnServer(true);
            Assert.Same(streamer, UserManager.TwitchUsers.Single());
            UserManager.LogOut(streamer);
            Assert.Equal(0, UserManager.TwitchStreamerCount);
        }

        class Lamp : WorldObject
        {
            /// <summary>
            /// The On flag shows that the object's creation and destruction reached this component.
            /// </summary>
            public class Light : WorldObjectComponent
            {
                public bool On;
                public override void Initialize() => this.On = true;
                public override void Destroy() => this.On = false;
            }

            protected override void Initialize() => this.GetOrCreateComponent<Light>();
        }

        [Fact]
        public void WorldObjectStandsOwnedUntilDestroyed()
        {
            using var run = new GameplayRun();
            var owner = GameplayRun.LoggedIn("Builder");
            var lamp = WorldObjectManager.ForceAdd(typeof(Lamp), owner, new Vector3i(3, 50, 7), Quaternion.Identity);
            Assert.Contains(lamp, WorldObjectManager.ObjectsAt(new Vector3i(3, 50, 7)));
            Assert.Same(owner, lamp.Owners);
            Assert.True(lamp.TryGetComponent<Lamp.Light>(out var light) && light.On);
            Assert.Same(owner, light.Owners);

            lamp.Destroy();
            Assert.Null(WorldObjectManager.TryGetObject(lamp.ID));
            Assert.DoesNotContain(lamp, WorldObjectManager.All);
            Assert.False(light.On);
            // A type that is not a world object is refused with an ArgumentException.
            Assert.Throws<ArgumentException>(() => WorldObjectManager.ForceAdd(typeof(string), owner, default, Quaternion.Identity));
        }

        [Fact]
        public async Task WorldObjectsArePlacedAgainAfterASaveAndLoad()
        {
            using var run = new GameplayRun();
            var owner = GameplayRun.LoggedIn("Builder");
            var manager = new WorldObjectManager();
            var chest = WorldObjectManager.ForceAdd(typeof(StorageChestObject), owner, new Vector3i(2, 20, 9), Quaternion.Identity);
            // SaveAll writes the world objects before the save is flushed, so the chest destroyed
            // afterwards still comes back. After Restart, a new manager's Initialize(null)
            // restores it with the same ID, owner, position and storage component.
            manager.SaveAll();
            await StorageManager.UnlockSaveAndFlushAsync();
            chest.Destroy();

            run.Restart();
            new WorldObjectManager().Initialize(null);
            var loaded = Assert.IsType<StorageChestObject>(WorldObjectManager.TryGetObject(chest.ID));
            Assert.Equal("Builder", loaded.Owners.Name);
            Assert.Equal(new Vector3i(2, 20, 9), loaded.Position3i);
            Assert.NotNull(loaded.GetComponent<Components.StorageComponent>());
            // Destroys the loaded chest so it does not stay among the static world objects.
            loaded.Destroy();
        }

        [Fact]
        public void NotificationsReachTheUser()
        {
            using var run = new GameplayRun();
            var user = GameplayRun.LoggedIn("Reader");
            var other = GameplayRun.LoggedIn("Other");
            NotificationManager.ServerMessageToPlayer(Localizer.DoStr("Welcome"), user, NotificationCategory.Chat, NotificationStyle.Info);
            Assert.Equal("Welcome", LastMessage(user));
            NotificationManager.GlobalNotification(Localizer.DoStr("Meteor!"));
            Assert.Equal("Meteor!", LastMessage(other));

            var aggregated = new AggregatedNotifications();
            // The two trade entries are merged into one ready message, built by the first entry's
            // formatter over both users and their objects (2 + 3 = 5). The later entry, added with
            // 60 instead of 0, is not ready yet. Ready messages are cleared on read, so a second
            // call returns nothing.
            aggregated.AddAggregatedMessage(user, "trade", 2, 0, (users, objs) => Localizer.DoStr($"{users.Count()} users, {objs.Cast<int>().Sum()} items"));
            aggregated.AddAggregatedMessage(other, "trade", 3, 0, (users, objs) => default);
            aggregated.AddAggregatedMessage(user, "later", 1, 60, (users, objs) => default);
            var ready = aggregated.GetAndClearReadyAggregatedMessages();
            Assert.Equal("2 users, 5 items", Assert.Single(ready).Message);
            Assert.Empty(aggregated.GetAndClearReadyAggregatedMessages());
        }
    }
}
