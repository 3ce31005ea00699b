/*
 * Tests the Twitch integration end to end through a TwitchRun: a player's Twitch setting, backend
 * actions and the /twitch chat commands each drive the plugin. The assertions read what the run
 * recorded, namely the messages it saw by name and the datasets served at /admin/datasets. Each
 * test opens its own run in a using, and every wait polls until the plugin's asynchronous work
 * shows up.
 */
using Eco.Gameplay.Civics;
using Eco.Gameplay.Civics.Elections;
using Eco.Gameplay.Civics.Laws;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.Settlements;
using Eco.Shared.Math;
using Xunit;

namespace Eco.Server.Tests
{
    public class TwitchTests
    {
        [Fact]
        public void StreamerTurningTwitchOnIsSubscribedAndTheDatasetsArrive()
        {
            using var run = new TwitchRun();
            var streamer = TwitchRun.LoggedIn("Streamer", "chan1");
            SettlementManager.Obj.Found(streamer, "Streamville", SettlementType.Town, new Vector3i(0, 0, 0));
            // With Streamville these outposts make 121 settlements, the count asserted below. The
            // test also expects that collection to take at least two PostDatasetUpdateRequestData
            // posts.
            for (var i = 0; i < 120; i++) SettlementManager.Obj.Found(streamer, $"Outpost {i} of the long and winding river valley beyond the hills", SettlementType.Town, new Vector3i(i * 100, 0, 0));
            streamer.Player.SetTwitchEnabled(true);
            // The channel is not live yet, so after a second the server must still refuse. No
            // subscribe message may have been sent.
            Thread.Sleep(1000);
            Assert.False(streamer.Player.TwitchEnabledOnServer);
            Assert.Empty(run.Messages("SubscribeToTwitchChannel"));

            // The setting is switched off before the channel goes live, then enabled again, and
            // this time the subscribe goes through.
            streamer.Player.SetTwitchEnabled(false);
            run.SetLive("chan1", true);
            streamer.Player.SetTwitchEnabled(true);
            TwitchRun.Wait(() => run.Messages("SubscribeToTwitchChannel").Any(p => (string)p["channelId"] == "chan1"));
            Assert.True(streamer.Player.TwitchEnabledOnServer);
            // Four datasets are expected in all. The lines below inspect three of them by name.
            TwitchRun.Wait(() => run.Get("/admin/datasets").Count() == 4);
            var datasets = run.Get("/admin/datasets");
            Assert.Equal("Streamville", (string)datasets["GameServerSettlementV1"]["Collection"][0]["Name"]);
            Assert.Equal(121, datasets["GameServerSettlementV1"]["Collection"].Count());
            Assert.True(run.Messages("PostDatasetUpdateRequestData").Count(p => (string)p["datasetName"] == "GameServerSettlementV1") >= 2);
            // The one logged-in streamer is the only player online.
            Assert.Equal(1, (int)datasets["GameServerDetailsV1"]["PlayersOnline"]);
            Assert.NotNull(datasets["GameServerStatV1"]["Collection"]);
            Assert.Contains("Current Connection Status: Connected", run.Plugin.GetDisplayText());
            Assert.Contains("- Streamer (chan1)", run.Plugin.GetDisplayText());
            streamer.Player.SetTwitchEnabled(false);
            // Turning the setting off must also clear the server-side flag.
            TwitchRun.Wait(() => !streamer.Player.TwitchEnabledOnServer);
        }

        [Fact]
        public void BackendActionsAreAnsweredAndTwitchVotesCountInTheElection()
        {
            using var run = new TwitchRun();
            var streamer = TwitchRun.LoggedIn("Caster", "chan2");
            run.SetLive("chan2", true);
            streamer.Player.SetTwitchEnabled(true);
            TwitchRun.Wait(() => run.Messages("SubscribeToTwitchChannel").Any());

            // SendAction returns the request id. The callback for it is picked out by requestId,
            // since every reply shares one message name.
            var ping = run.SendAction("chan2", "viewer1", "PingAsync", new { Message = "hello" });
            TwitchRun.Wait(() => run.Messages("TwitchActionCallbackAsync").Any(p => (string)p["requestId"] == ping));
            var pong = run.Messages("TwitchActionCallbackAsync").Single(p => (string)p["requestId"] == ping);
            Assert.True((bool)pong["success"]);
            Assert.Contains("hello", (string)pong["responsePayload"]);

            var town = SettlementManager.Obj.Found(streamer, "Castertown", SettlementType.Town, new Vector3i(0, 0, 0));
            Assert.True(CivicsUtils.Propose(streamer, town, new CivicAction_Enact(new Law { Name = "Quiet hours", Settlement = town }), out var election).Success);
            // The vote names the election and the Yes choice. The viewer id "viewer1" is the key
            // under which RawTwitchVotes stores it.
            var vote = run.SendAction("chan2", "viewer1", "SubmitChatCivicsVoteAsync", new { ElectionId = election.Id, ChoiceID = Election.Yes.Id, IsSubscriber = false, TwitchVoterName = "Viewer One" });
            TwitchRun.Wait(() => run.Messages("TwitchActionCallbackAsync").Any(p => (string)p["requestId"] == vote));
            Assert.True((bool)run.Messages("TwitchActionCallbackAsync").Single(p => (string)p["requestId"] == vote)["success"]);
            Assert.Equal("Viewer One", election.RawTwitchVotes["viewer1"].UserName);
            // A single non-subscriber chat vote counts as exactly 1 toward Yes.
            Assert.Equal(1f, election.Tally()[Election.Yes]);
            // The null-conditional steps let the wait keep polling while the settlement dataset or
            // its collection has not arrived.
            TwitchRun.Wait(() => run.Get("/admin/datasets")["GameServerSettlementV1"]?["Collection"]?.Any(s => s["Elections"].Any(e => e["TwitchVotes"]?["viewer1"] != null)) == true);

            // Election 999 does not exist, so the callback carries an error message instead of a
            // result.
            var wrong = run.SendAction("chan2", "viewer2", "SubmitChatCivicsVoteAsync", new { ElectionId = 999, ChoiceID = 1, IsSubscriber = true, TwitchVoterName = "Two" });
            TwitchRun.Wait(() => run.Messages("TwitchActionCallbackAsync").Any(p => (string)p["requestId"] == wrong));
            Assert.Equal("Election not found.", (string)run.Messages("TwitchActionCallbackAsync").Single(p => (string)p["requestId"] == wrong)["errorMessage"]);
        }

        [Fact]
        public async Task TwitchCommandsWorkForAdminsOnlyAndTheLastUnsubscribeCloses()
        {
            using var run = new TwitchRun();
            var admin = TwitchRun.LoggedIn("Admin");
            var someone = TwitchRun.LoggedIn("Someone");
            run.SetLive("chan3", true);
            // A user who is not authorized gets a notification and no subscription.
            await run.Chat.ReceiveChatAsync(someone, "/twitch subscribe chan3");
            Assert.Contains("not authorized", someone.Notifications.Last().Text.ToString());
            await run.Chat.ReceiveChatAsync(admin, "/twitch subscribe chan3");
            Assert.Equal("Subscribed to channel: chan3.", admin.Notifications.Last().Text.ToString());
            TwitchRun.Wait(() => run.Messages("SubscribeToTwitchChannel").Any());
            TwitchRun.Wait(() => run.Get("/admin/datasets").Count() == 4);

            // The count is taken before resending, so the wait needs four new starts, one for each
            // dataset.
            var starts = run.Messages("StartDatasetUpdateRequest").Count();
            await run.Chat.ReceiveChatAsync(admin, "/twitch resenddatasets");
            TwitchRun.Wait(() => run.Messages("StartDatasetUpdateRequest").Count() >= starts + 4);

            await run.Chat.ReceiveChatAsync(someone, "/twitch unsubscribe chan3");
            Assert.Contains("not authorized", someone.Notifications.Last().Text.ToString());
            await run.Chat.ReceiveChatAsync(admin, "/twitch unsubscribe chan3");
            Assert.Equal("Unsubscribed from channel: chan3.", admin.Notifications.Last().Text.ToString());
            TwitchRun.Wait(() => run.Messages("UnsubscribeFromTwitchChannel").Any(p => (string)p["channelId"] == "chan3"));
            // Unsubscribing the only channel takes the plugin to Disconnected.
            TwitchRun.Wait(() => run.Plugin.GetStatus() == "Disconnected");
            // A second unsubscribe from the same channel now fails and says so.
            await run.Chat.ReceiveChatAsync(admin, "/twitch unsubscribe chan3");
            Assert.Equal("Failed to unsubscribe from channel: chan3.", admin.Notifications.Last().Text.ToString());
        }
    }
}
