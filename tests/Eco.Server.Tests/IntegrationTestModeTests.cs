/*
 * Runs the server in integration-test mode and reads the report files it leaves in the Dump
 * folder. The CI set must pass with exit code 0. A client logged in as TestUser adds the client
 * tests. A saved TestUser with an empty toolbar makes the claim-tool test fail, which gives exit
 * code 1 and ends the run early.
 */
using System.Net.Sockets;
using Xunit;

namespace Eco.Server.Tests
{
    public class IntegrationTestModeTests
    {
        /// <summary>
        /// Report files are named Automated{name}TestReport.log. The tests here use "" for failures
        /// only, RESULTSONLY and FULL.
        /// </summary>
        static string Report(ServerRun server, string name) => File.ReadAllText(Path.Combine(server.Folder, "Dump", $"Automated{name}TestReport.log"));

        [Fact]
        public void TestModeRunsTheCISetReportsEachTestAndExitsWithSuccess()
        {
            using var server = new ServerRun("-testmode ci");
            Assert.Equal(0, server.WaitForExit(120));

            var results = Report(server, "RESULTSONLY");
            foreach (var test in new[] { "TestPlaceAllWorldBlocks", "TestPickupBlock", "TestPropertyClaimTool", "TestSpamNotifications" })
                Assert.Contains($"{test}: Test Passed", results);
            // The short report holds failures only, so a run without any writes none.
            Assert.False(File.Exists(Path.Combine(server.Folder, "Dump", "AutomatedTestReport.log")));
        }

        [Fact]
        public void WithAClientLoggedInAsTheTestUserTheClientTestsRunToo()
        {
            using var server = new ServerRun("-testmode ci -clientActive");
            server.WaitFor("Game server listening");
            using var tcp = new TcpClient("127.0.0.1", server.Port);
            var (reader, _) = GameClientTests.LogIn(tcp, "TestUser");
            // Every line the server sends is collected until the connection closes. Result is read
            // only after the server has exited.
            var received = Task.Run(() => { var all = new List<string>(); string line; while ((line = reader.ReadLine()) != null) all.Add(line); return all; });
            Assert.Equal(0, server.WaitForExit(180));

            Assert.Contains("TestPlaceObjects: Test Passed", Report(server, "RESULTSONLY"));
            Assert.Contains(received.Result, line => line.Contains("IntegrationTestsFinished"));
        }

        [Fact]
        public void AFailingTestGivesTheCrashCodeAndIsReported()
        {
            // The saved test user's toolbar has no slots, so the claim tool test finds no tool in hand.
            using var server = new ServerRun("-testmode ci", prepare: folder =>
            {
                Directory.CreateDirectory(Path.Combine(folder, "Storage"));
                // The saved TestUser starts at height 20 with a toolbar that has no slots.
                File.WriteAllText(Path.Combine(folder, "Storage", "Users.json"), "[{\"Id\":1,\"Name\":\"TestUser\",\"Position\":{\"X\":3.0,\"Y\":20.0,\"Z\":3.0},\"Inventory\":{\"Toolbar\":{\"stacks\":[]}}}]");
            });
            // A failing test run ends with exit code 1 instead of 0.
            Assert.Equal(1, server.WaitForExit(120));

            Assert.Contains("TestPropertyClaimTool: Test Failed with 1 exceptions.", Report(server, ""));
            Assert.Contains("NullReferenceException", Report(server, "FULL"));
            // The run stops at the first failure: the tests after it are not reported.
            Assert.DoesNotContain("TestSpamNotifications", Report(server, "RESULTSONLY"));
        }
    }
}
