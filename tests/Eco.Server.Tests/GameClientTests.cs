using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Server.Tests
{
    public class GameClientTests
    {
        /// <summary>Connects to the game port as a game client does and logs in as the player <paramref name="name"/>.</summary>
        internal static (StreamReader Reader, StreamWriter Writer) LogIn(TcpClient tcp, string name)
        {
            tcp.ReceiveTimeout = 60000;
            var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine(new JObject { ["id"] = 1, ["method"] = "Login", ["args"] = new JArray(new JObject { ["username"] = name, ["user_id"] = name }) }.ToString(Newtonsoft.Json.Formatting.None));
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

            var lines = Enumerable.Range(0, 5).Select(_ => JObject.Parse(reader.ReadLine())).ToList();
            Assert.Equal(1, (int)lines[0]["id"]);
            Assert.Equal("Notification", (string)lines[1]["method"]);
            Assert.Contains("/Help  - Lists the commands you may run.", (string)lines[1]["args"][0]);
            Assert.Equal(2, (int)lines[2]["id"]);
            Assert.Equal("Unknown command '/nosuch'. Type /help to list the commands.", (string)lines[3]["args"][0]);
            Assert.Equal("Error", (string)lines[3]["args"][2]);
            Assert.Equal(3, (int)lines[4]["id"]);
            Assert.Contains("Alice logged in.", server.Output);
        }
    }
}
