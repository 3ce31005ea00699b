/*
 * Runs the whole test suite when the server starts with a testmode argument, and can then shut the
 * server down with an exit code that reflects the result. Initialize releases a semaphore once the
 * plugin manager is initialized, and DoWork waits on it, so tests start only after that point.
 * With clientActive, it waits, each time with a timeout, for a named client, then its player, then
 * the player entering the world. Otherwise it creates a user and a player on the server itself.
 * After the run it shuts down directly, or through the client's finished event when a client is
 * attached.
 */
using Eco.Core;
using Eco.Core.Plugins;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Gameplay.Players;
using Eco.IntegrationTests.Framework;
using Eco.IntegrationTests.Helpers;
using Eco.IntegrationTests.Managers;
using Eco.Plugins.Networking;
using Eco.Shared.Localization;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Eco.IntegrationTests.Tests
{
    [LocDisplayName("IntegrationTestsPlugin")]
    [Priority(200)]
    [WorkerAttribute(Repeatable = false)]
    public class IntegrationTestsPlugin : IModKitPlugin, IServerPlugin, IInitializablePlugin, IWorkerPlugin
    {
        public const int ClientWaitTimeoutSeconds = 30;
        public const int PlayerWaitTimeoutSeconds = 360;
        public const int PlayerEnterWorldWaitTimeoutSeconds = 360;

        private readonly IntegrationTestsEvents events = new();
        
        /// <summary>
        /// Starts at zero with a maximum of one, so DoWork blocks until StartTests releases it. A
        /// second Release would throw SemaphoreFullException.
        /// </summary>
        private readonly SemaphoreSlim startSemaphore = new SemaphoreSlim(0, 1);

        public void Initialize(TimedTask timer)
        {
            Eco.Core.PluginManager.Controller.RunIfOrWhenInited(StartTests);
        }

        private void StartTests() => startSemaphore.Release();

        public string GetCategory() => Localizer.DoStr("System");

        public string GetStatus() => Localizer.DoStr("Integration Tests active.");

        public override string ToString() => Localizer.DoStr("Integration Tests");

        public async Task DoWork(CancellationToken token)
        {
            // Without the testmode argument, the worker returns immediately and runs no tests.
            if (CommandLine.GetValueArg("testmode") == null)
                return;

            await startSemaphore.WaitAsync(token);

            // RunTest sets this flag to false after each test, so this setting holds only until
            // the first test ends.
            DebugUtils.AssertShouldThrow = true;

            // The server shuts down after the run unless the valueless noclose argument is given.
            bool closeWhenFinished = !CommandLine.GetValuelessArg("noclose");

            bool clientActive = CommandLine.GetValuelessArg("clientActive");
            Player? player = null;
            bool successful = false;
            try
            {
                UIStateManager.Initialize();

                if (!Directory.Exists("Dump"))
                    Directory.CreateDirectory("Dump");
                
                // The username defaults to "TestUser" when no testusername argument is given.
                var username = CommandLine.GetValueArg("testusername") ?? "TestUser";

                if (clientActive)
                {
                    // Each wait is given a timeout from the constants above and a 100 ms interval.
                    // A null or false result means the step did not happen in time.
                    var client = await WaitUtils.WaitForObject(() => Singleton<NetworkServer>.Obj.GetClient(username),
                        TimeSpan.FromSeconds(ClientWaitTimeoutSeconds),
                        TimeSpan.FromMilliseconds(100),
                        token);
                    if (client == null)
                        throw new IntegrationTestAssertionError( $"Client should be active, but didn't connect within {ClientWaitTimeoutSeconds} second(s)");

                    player = await WaitUtils.WaitForObject(() => client.Observer as Player,
                        TimeSpan.FromSeconds(PlayerWaitTimeoutSeconds),
                        TimeSpan.FromMilliseconds(100), token);
                    if (player == null)
                        throw new IntegrationTestAssertionError($"Player should login, but didn't within {PlayerWaitTimeoutSeconds} second(s)");

                    if (!await WaitUtils.WaitForCondition(() => player.User.EnteredWorld,
                            TimeSpan.FromSeconds(PlayerEnterWorldWaitTimeoutSeconds), TimeSpan.FromMilliseconds(100), token))
                        throw new IntegrationTestAssertionError($"Player should enter world, but didn't within {PlayerEnterWorldWaitTimeoutSeconds} second(s)");

                    events.FireIntegrationTestsStarted(client);
                }
                else
                {
                    //create user here for testing
                    UserManager.RequireAuthentication = false;
                    var user = UserManager.GetOrCreateUser(null, null, username);

                    player = new Player(user, 30);
                }
                
                var runner = new TestRunner();
                var allTests = new ChatTestList();
                runner.Tests = allTests.GetTests();
                var success = await runner.RunTests(player.User);
                successful = success;
            }
            catch (Exception e)
            {
                Framework.Helpers.Log(e, "Error during tests running");
            }

            // A local function, so both paths below share the shutdown step. The exit code is
            // Success or Crash, depending on successful.
            void onTestsComplete()
            {
                if (closeWhenFinished)
                    Eco.Core.PluginManager.Controller.FireShutdown(successful
                        ? ApplicationExitCodes.Success
                        : ApplicationExitCodes.Crash);
            }

            // When a client is attached, shutdown waits for the callback sent with the finished
            // event. Otherwise it runs at once.
            if (clientActive && player?.Client != null)
                events.FireIntegrationTestsFinished(player.Client, successful, onTestsComplete);
            else
                onTestsComplete();
        }
    }
}
