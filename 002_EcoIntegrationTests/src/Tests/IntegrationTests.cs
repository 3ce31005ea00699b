/*
 * Chat subcommands that start test runs from inside the game. One runs every test in ChatTestList;
 * the other runs a single named test. When the name matches nothing, the user gets the list of
 * available names, sorted.
 */
#pragma warning disable 1591

using System;
using System.Linq;
using System.Threading.Tasks;
using Eco.Core;
using Eco.Core.Utils;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.IntegrationTests.Framework;
using Eco.Shared;
using Eco.Shared.Localization;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Tests
{
    [ChatCommandHandler]
    public static class IntegrationTests
    {
        public static string AssemblyDisplayName = Localizer.DoStr("Eco.IntegrationTests");

        [ChatSubCommand("QA", "Run a series of chat commands to test the game.", ChatAuthorizationLevel.DevEcoTeam)]
        public static async Task<bool> RunTests(User user)
        {
            var runner = new TestRunner();
            var allTests = new ChatTestList();
            // Each command builds a new runner, so its logger starts fresh. TestRunner.Current
            // still refuses a second run while one is active.
            runner.Tests = allTests.GetTests();

            return await runner.RunTests(user);
        }

        [ChatSubCommand("QA", "Run a specific test.", ChatAuthorizationLevel.DevEcoTeam)]
        public static async Task<bool> RunTest(User user, string testname)
        {
            TestRunner runner = new();

            ChatTestList allTests = new ();
            runner.Tests = allTests.GetTest(testname);

            if (runner.Tests.Count == 0)
            {
                // The available names are sorted alphabetically and sent one per line.
                user.MsgLoc($"Couldn't find test '{testname}'. Available tests:{('\n')}{allTests.GetTests().Keys.OrderBy(x => x).NewlineList()}");
                return false;
            }
            
            return await runner.RunTests(user);
        }
    }
}
