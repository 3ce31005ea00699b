/*
 * Runs a named set of test methods, one after another, against a single user, and reports overall
 * success. RunTests holds a static Current context, so only one run can exist at a time. Before
 * each test the player is moved to new ground with a one-second wait. Once a test fails, the
 * remaining tests are skipped, but the player is still moved for each of them. RunTest builds
 * arguments by reflection, wraps the call in the logger's Start and Stop calls and the
 * assertion-throwing flag, and counts a test as passed when the logger holds no exceptions.
 */
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Notifications;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Threading.Tasks;

namespace Eco.IntegrationTests.Framework
{
    public class TestRunner
    {
        /// <summary>
        /// Set for the length of RunTests. Calling RunTests again while it is set throws.
        /// </summary>
        public static TestContext Current { get; private set; }

        public TestLogger TestLogger = new();
        private Stopwatch stopwatch = new();

        /// <summary>
        /// Keyed by test name. Each method is invoked with a null target, so every test must be
        /// static.
        /// </summary>
        public Dictionary<string, MethodInfo> Tests = new();

        public async Task<bool> RunTests(User user)
        {
            if (Current != null)
                throw new InvalidOperationException("tests already running");

            Current = new TestContext(this, TestLogger);

            PlayerRPCs.ClientRPC(user.Player, "ToggleFly");

            bool successful = true;

            foreach (var test in Tests)
            {
                // After the first failure, successful stays false, so later tests are not run.
                if (successful)
                    successful = await RunTest(user, test);
                // The spot is offset by (17, 5) from the user's current position, wrapped into the
                // world, and raised to the top ground, which puts the player somewhere new before
                // each test.
                var topPos = Eco.World.World.GetTopGroundPos(Eco.Shared.Voxel.World.GetWrappedWorldPosition(user.Position.XZi() + new Vector2i(17, 5)));
                user.Player.SetPosition(topPos);
                await Task.Delay(1000);
            }

            PlayerRPCs.ClientRPC(user.Player, "TestsComplete");

            TestLogger.PrintTestReport();
            
            // Cleared so that another run can start.
            Current = null;
            return successful;
        }

        private async Task<bool> RunTest(User user, KeyValuePair<string, MethodInfo> test)
        {
            try
            {
                PlayerRPCs.ClientRPC(user.Player, "SetCurrentTest", test.Key);
                
                NotificationManager.GlobalNotification(Localizer.Do($"Running test {test.Key}"));
                var parameters = test.Value.GetParameters();
                var count = parameters.Count();
                object[] args = new object[count];
                for (int i = 0; i < count; i++)
                {
                    var param = parameters[i];
                    // Only the first parameter can receive the user, and only when it is typed
                    // User or IChatClient.
                    if (i == 0 && (param.ParameterType == typeof(User) || param.ParameterType == typeof(IChatClient)))
                    {
                        args[i] = user;
                        continue;
                    }

                    if (param.ParameterType == typeof(SupportedLanguage))
                    {
                        args[i] = SupportedLanguage.English;
                    }
                    else if (param.ParameterType == typeof(INetObject))
                    {
                        // INetObject parameters get null, and parameters with a default value get
                        // that default.
                        args[i] = null;
                    }
                    else if (param.HasDefaultValue)
                    {
                        args[i] = param.DefaultValue;
                    }
                    else
                        args[i] = Type.Missing;
                }

                Log.WriteLine(Localizer.NotLocalized($"Running test {test.Key}"));
                this.stopwatch.Restart();

                this.TestLogger.StartLogging(user);
                // Assertions are made to throw for the duration of the test. The finally block
                // turns this off again.
                Eco.Shared.Utils.DebugUtils.AssertShouldThrow = true;
                // An async test returns a Task, which is awaited here. Any other return value
                // gives null, and the test is then already finished.
                var task = test.Value.Invoke(null, args) as Task;
                if (task != null)
                    await task;
            }
            catch (TargetInvocationException e)
            {
                var msg = $"Warning: Exception Caught in Test {test.Key}";
                Helpers.Log(e.InnerException, msg);

            }
            catch (Exception e)
            {
                var msg = $"Warning: Exception trying to run test {test.Key}";
                Helpers.Log(e, msg);
            }
            finally
            {
                this.TestLogger.StopLogging(this.stopwatch.Elapsed);
                Eco.Shared.Utils.DebugUtils.AssertShouldThrow = false;
            }

            // Read after StopLogging. Success means nothing was added to the logger's Exceptions
            // during this test.
            bool successful = this.TestLogger.Exceptions.Count == 0;

            this.TestLogger.LogExceptionInfiles(test.Key);

            return successful;
        }
    }
}
