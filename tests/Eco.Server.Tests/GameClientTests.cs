/*
 * Drives a real server process over TCP using newline-delimited JSON RPCs, where each message is
 * an object with id, method and args. LogIn sends the Login request with id 1 and returns a reader
 * and writer over the same socket stream. The first test reads the server's next five lines in
 * order and checks that replies carry the ids of the requests they answer, with a notification
 * before each reply. The second test pairs the server with a TwitchRun backend and checks the
 * subscribe, action-callback and unsubscribe traffic.
 */
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Server.Tests
{
    public class GameClientTests
    {
        /// <summary>Connects to the game port as a game client does and logs in as the player <paramref name="name"/>.</summary>
        internal static (StreamReader Reader, StreamWriter Writer) LogIn(TcpClient tcp, string name, string twitchId = null)
        {
            // With a 60-second receive timeout, a server that never answers makes ReadLine throw
            // instead of hanging the test.
            tcp.ReceiveTimeout = 60000;
            // AutoFlush sends every line as soon as it is written. The "\n" newline keeps the
            // delimiter the same on every platform.
            var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
            // When twitchId is not given, twitch_id is sent as a JSON null.
            writer.WriteLine(new JObject { ["id"] = 1, ["method"] = "Login", ["args"] = new JArray(new JObject { ["username"] = name, ["user_id"] = name, ["twitch_id"] = twitchId }) }.ToString(Newtonsoft.Json.Formatting.None));
            return (new StreamReader(tcp.GetStream()), writer);
        }

        [Fact]
        public void AClientLogsInThroughTheGamePortAndReadsTheAnswersToItsChatLines()
        {
            using var server = new ServerRun("");
            server.WaitFor("Game server listening");
            using var tcp = new TcpClient("127.0.0.1", server.Port);
            var (reader, writer) = LogIn(tcp, "Alice");
            writer.WriteLine("{\"id\":2,\"method\":\"Chat\",\"args\":[\"/help\"]}");
            writer.WriteLine("{\"id\":3,\"method\":\"Chat\",\"args\":[\"/nosuch\"]}");

            // The expected order is: login reply (id 1), help notification, reply to id 2, error
            // notification for the unknown command, reply to id 3.
            var lines = Enumerable.Range(0, 5).Select(_ => JObject.Parse(reader.ReadLine())).ToList();
            Assert.Equal(1, (int)lines[0]["id"]);
            Assert.Equal("Notification", (string)lines[1]["method"]);
            Assert.Contains("/Help  - Lists the commands you may run.", (string)lines[1]["args"][0]);
            Assert.Equal(2, (int)lines[2]["id"]);
            Assert.Equal("Unknown command '/nosuch'. Type /help to list the commands.", (string)lines[3]["args"][0]);
            // The third notification argument carries the severity, "Error" here.
            Assert.Equal("Error", (string)lines[3]["args"][2]);
            Assert.Equal(3, (int)lines[4]["id"]);
            Assert.Contains("Alice logged in.", server.Output);
        }

        [Fact]
        public void AStreamerTurnsTwitchOnAndOffFromTheirClientAndTheBackendsActionsForTheChannelRun()
        {
            using var twitch = new TwitchRun();
            twitch.SetLive("chanB", true);
            using var server = new ServerRun("", prepare: folder => File.WriteAllText(Path.Combine(folder, "Configs", "Twitch.eco"), $"{{ \"BackendUrl\": \"{twitch.Url}\" }}"));
            server.WaitFor("Game server listening");
            using var tcp = new TcpClient("127.0.0.1", server.Port);
            var (reader, writer) = LogIn(tcp, "Bob", "chanB");
            // A background loop keeps reading and discarding the server's lines until the
            // connection closes. Incoming data therefore keeps being consumed while the test only
            // watches the backend.
            _ = Task.Run(() => { while (reader.ReadLine() != null) { } });

            writer.WriteLine("{\"id\":2,\"method\":\"SetTwitchEnabled\",\"args\":[true]}");
            TwitchRun.Wait(() => twitch.Messages("SubscribeToTwitchChannel").Any(p => (string)p["channelId"] == "chanB"));
            // SendAction returns a request ID, which the callback from the server must echo.
            var ping = twitch.SendAction("chanB", "viewer1", "PingAsync", new { Message = "hello Bob" });
            TwitchRun.Wait(() => twitch.Messages("TwitchActionCallbackAsync").Any(p => (string)p["requestId"] == ping));
            var pong = twitch.Messages("TwitchActionCallbackAsync").Single(p => (string)p["requestId"] == ping);
            Assert.True((bool)pong["success"]);
            Assert.Contains("hello Bob", (string)pong["responsePayload"]);

            // Turning Twitch off must lead to an unsubscribe for the same channel.
            writer.WriteLine("{\"id\":3,\"method\":\"SetTwitchEnabled\",\"args\":[false]}");
            TwitchRun.Wait(() => twitch.Messages("UnsubscribeFromTwitchChannel").Any(p => (string)p["channelId"] == "chanB"));
        }
    }
}
