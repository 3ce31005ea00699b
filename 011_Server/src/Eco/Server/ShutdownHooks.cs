/*
 * Collects shutdown actions in one multicast delegate and runs them once, either when FireShutdown
 * is called or, under Mono, when a background thread receives SIGTERM or SIGINT. Startup drives
 * the server's lifetime. StartAsync sets up logging, the working directory and editor
 * registrations, then initializes plugins, saves and backs up; it also registers the hook that
 * sets the ShutDowned event. RunAsync waits on that event, so StartAsync must run first. RunAsync
 * then stops the host and calls StopAsync. When the consoleIPC argument is present, progress and
 * failures are reported as IPC lines on the console.
 */
using Eco.Core;
using Eco.Core.Backup;
using Eco.Core.Controller;
using Eco.Core.Plugins;
using Eco.Core.Utils;
using Eco.Core.Utils.Async;
using Eco.Core.Utils.IO;
using Eco.Core.Utils.Items;
using Eco.Core.Utils.Logging;
using Eco.Gameplay.Economy.Reputation.Internal;
using Eco.Gameplay.Holidays;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Plugins.Networking;
using Eco.Server.UI.Controls;
using Eco.Shared.Concurrent;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Utils;
using Eco.Simulation.Types;
using Eco.Simulation.WorldLayers;
using Eco.Simulation.WorldLayers.Components;
using Eco.Simulation.WorldLayers.Components.Habitability;
using Eco.Simulation.WorldLayers.Layers;
using Eco.World;
using Eco.World.Blocks;
using Eco.WorldGenerator;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Eco.Server
{
    /// <summary>
    /// Provides support for running actions at application shutdown. The motivation for doing this is to make sure the server is
    /// properly saved before allowing the application to exit. Graceful shutdown allows the server process to be safely stopped
    /// by remote tools, such as Docker, external scripts, or other processes handling OS signals.
    /// </summary>
    public static class ShutdownHooks
    {
        /// <summary>
        /// Set by the first AddShutdownHook call, so the signal listener is started at most once
        /// however many hooks are added.
        /// </summary>
        private static ConcurrentFlag initialized;
        /// <summary>
        /// Makes FireShutdown a one-shot: the signal thread and any other caller can both call it,
        /// but only the first call runs the hooks.
        /// </summary>
        private static ConcurrentFlag shutdownFired;

        /// <summary>
        /// Hooks run in the order they were added; an exception in one stops the hooks added after
        /// it, because the delegate is invoked as a single call.
        /// </summary>
        private static Action onShutdown;

        /// <summary>
        /// Adds a shutdown action to execute at the next shutdown event.
        /// </summary>
        /// <param name="shutdownHook">An action to execute when the shutdown event is raised.</param>
        /// <remarks>
        /// There is no particular desired ordering of shutdown actions and there could also be parallel
        /// execution of them, if there are multiple signals to process (there shouldn't).
        /// </remarks>
        public static void AddShutdownHook(Action shutdownHook)
        {
            // Initialize runs before the hook is attached, so the first registration is what
            // starts signal listening. A hook added after FireShutdown has already run is never
            // invoked.
            Initialize();
            onShutdown += shutdownHook;
        }

        private static void Initialize()
        {
            // Returns at once when the flag was already set, so only the first caller goes on.
            if (!initialized.TrySet()) { return; }
            // Unix signals are only subscribed under Mono; on other runtimes no listener thread is
            // started here.
            if (IsMonoRuntime())
            {
                SubscribeToUnixSignals();
            }
        }

        /// <summary>
        /// The Mono.Runtime type only resolves when running on Mono, so a non-null result
        /// identifies that runtime.
        /// </summary>
        private static bool IsMonoRuntime() { return Type.GetType("Mono.Runtime") != null; }

        private static void SubscribeToUnixSignals()
        {
            // dynamically loading the assembly allows the server to be run without referencing Mono.Posix.dll
            var monoPosix = AppDomain.CurrentDomain.Load("Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");

            // Everything from Mono.Posix is reached through reflection, so no compile-time
            // reference to it is needed.
            var unixSignalType = monoPosix.GetType("Mono.Unix.UnixSignal");
            var signalNames = new[] { "SIGTERM", "SIGINT", };
            // The array is created with the real UnixSignal element type, so the WaitAny lookup
            // below can match the parameter type exactly; an object[] would not match.
            var unixSignals = Array.CreateInstance(unixSignalType, signalNames.Length);
            var signumType = monoPosix.GetType("Mono.Unix.Native.Signum");
            // Each name is read as a static field of the Signum enum and passed to the UnixSignal
            // constructor; index 0 holds SIGTERM and index 1 holds SIGINT.
            signalNames.Select(signalName => Activator.CreateInstance(unixSignalType, signumType.GetField(signalName).GetValue(null))).ToArray().CopyTo(unixSignals, 0);
            var listenForShutdownWorker = new Thread(() =>
            {
                // GetMethod returns null when no overload takes exactly this array type; the
                // thread then logs and exits, and hooks fire only through other calls to
                // FireShutdown.
                var waitAny = unixSignalType.GetMethod("WaitAny", new[] { unixSignals.GetType(), });
                if (waitAny == null)
                {
                    Log.WriteLine(new LocString("Failed to subscribe to Unix signals"));
                    return;
                }
                // Blocks until either signal arrives; the returned index is ignored, so SIGTERM
                // and SIGINT lead to the same shutdown.
                waitAny.Invoke(null, new object[] { unixSignals, });  // Wait for a signal to be delivered
                Log.WriteLine(new LocString("Shutdown signal received"));
                // Runs the hooks on this listener thread, not on the main thread.
                FireShutdown();
            })
            {
                // As a background thread it does not keep the process alive while it is still
                // blocked in WaitAny.
                Name = "Shutdown listener",
                IsBackground = true,
            };
            listenForShutdownWorker.Start();
        }

        public static void FireShutdown()
        {
            if (!shutdownFired.TrySet()) { return; }
            try
            {
                onShutdown?.Invoke();
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the calling thread carries on; hooks
                // after the failing one are skipped.
                Log.WriteError(Localizer.DoStr("Error during shutdown"), ex, false);
            }
        }
    }

    internal static class Startup
    {
        /// <summary>
        /// Set only after plugin initialization succeeds; StopAsync checks it so a failed startup
        /// is not saved.
        /// </summary>
        private static bool serverInitialized;
        /// <summary>
        /// Holds what DisableConsoleClose returned, -1 when there was no console window, so
        /// StopAsync can restore the close item's earlier state.
        /// </summary>
        private static int previousConsoleCloseState;
        /// <summary>
        /// Starts unset and stays set once the shutdown hook fires, so a wait that begins after
        /// shutdown returns at once.
        /// </summary>
        private static readonly ManualResetEvent ShutDowned = new ManualResetEvent(false);

        /// <summary>
        /// Attaches editor attributes through TypeDescriptor, so property grids editing these list,
        /// value and reference types use the custom editors. Also wires two global conversion
        /// delegates.
        /// </summary>
        private static void RegisterCustomTypes()
        {
            // For adding custom editors using the SmartCollectionEditor:
            TypeDescriptor.AddAttributes(typeof(IList<HolidayEvent>),                                       new EditorAttribute(typeof(SmartCollectionEditor<HolidayEvent>),                            typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<ReputationTitle>),                                    new EditorAttribute(typeof(SmartCollectionEditor<ReputationTitle>),                         typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<Species>),                                            new EditorAttribute(typeof(SmartCollectionEditor<Species>),                                 typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<ITerrainModule>),                                     new EditorAttribute(typeof(SmartCollectionEditor<ITerrainModule>),                          typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<HabitabilityComponent>),                              new EditorAttribute(typeof(SmartCollectionEditor<HabitabilityComponent>),                   typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<WorldLayerComponent>),                                new EditorAttribute(typeof(SmartCollectionEditor<WorldLayerComponent>),                     typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<IWorldLayerInteraction>),                             new EditorAttribute(typeof(SmartCollectionEditor<IWorldLayerInteraction>),                  typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<WorldLayerSettings>),                                 new EditorAttribute(typeof(SmartCollectionEditor<WorldLayerSettings>),                      typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(IList<string>),                                             new EditorAttribute("Eco.WindowsForms.RecreateOnEditStringCollectionEditor, Eco.WindowsForms",      typeof(UITypeEditor))); // Careful, this is using a string for type to avoid unit tests depending on windows forms dlls.
            
            // For adding custom editors on a single value and its associated lists:
            TypeDescriptor.AddAttributes(typeof(BlockType),                                                 new EditorAttribute(typeof(ValueAndCollectionEditor<BlockType>),                            typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(EditableItemType),                                          new EditorAttribute(typeof(ValueAndCollectionEditor<EditableItemType>),                     typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(AtmosphereType),                                            new EditorAttribute(typeof(ValueAndCollectionEditor<AtmosphereType>),                       typeof(UITypeEditor)));
            
            // For adding custom editors that can choose between selecting on a list or open up a modal list editor
            TypeDescriptor.AddAttributes(typeof(ReferenceList<Species, Species>),                          new EditorAttribute(typeof(CustomCollectionModalEditor<Species, Species>),                  typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(ReferenceList<ReputationTitle, ReputationTitle>),          new EditorAttribute(typeof(CustomCollectionModalEditor<ReputationTitle, ReputationTitle>),  typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(ReferenceItem<WorldLayerSettings, WorldLayerSettings>),     new EditorAttribute(typeof(CustomCollectionModalEditor<WorldLayerSettings, WorldLayerSettings>), typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(ReferenceList<WorldLayerSettings, SpeciesLayerSettings>),   new EditorAttribute(typeof(CustomCollectionModalEditor<WorldLayerSettings, SpeciesLayerSettings>), typeof(UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(ReferenceList<IWorldLayerInteraction, IWorldLayerInteraction>),   new EditorAttribute(typeof(CustomCollectionModalEditor<IWorldLayerInteraction, IWorldLayerInteraction>), typeof(UITypeEditor)));
            
            
            // Routes ControllerManager type naming through UI links and JsonSerializeUtil
            // deserialization through Newtonsoft.Json.
            ControllerManager.TypeToMarkedUpName = type => TypeTooltipExtensions.UILink(type);
            JsonSerializeUtil.Deserialize = (json, type) => JsonConvert.DeserializeObject(json, type);
        }

        /// <summary>
        /// Walks from the given path up through its parents until a directory named exactly
        /// "Server" is found, using a case-sensitive ordinal compare. For "C:\Game\Server\bin" the
        /// walk checks bin, then Server, and returns true with Server. After the root, Parent is
        /// null and the result is false with a null directory.
        /// </summary>
        private static bool TryGetServerDirectory(string subDirectory, [NotNullWhen(true)] out DirectoryInfo serverDirectory)
        {
            serverDirectory = new DirectoryInfo(subDirectory);
            do
            {
                if (serverDirectory.Name == "Server") { return true; }
                serverDirectory = serverDirectory.Parent;
            } while(serverDirectory != null);
            return false;
        }

        private static bool CheckWorkingDirectory()
        {
            // Candidates are the current directory, then the base directory if it is non-empty,
            // then any "Server" ancestors of those.
            var toCheck = new List<string>
            {
                Directory.GetCurrentDirectory(),
            };
            if (!string.IsNullOrEmpty(AppDomain.CurrentDomain.BaseDirectory))
            {
                toCheck.Add(AppDomain.CurrentDomain.BaseDirectory);
            }

            // Iterates over a snapshot because ancestors are appended to toCheck inside the loop,
            // and changing a List while enumerating it throws.
            foreach (string directory in toCheck.ToArray())
            {
                if (TryGetServerDirectory(directory, out var serverDirectory))
                {
                    toCheck.Add(serverDirectory.FullName);
                }
            }

            foreach (string workingDir in toCheck)
            {
                // The first candidate holding both a Configs and a Mods folder becomes the working
                // directory, so the current directory wins over the base directory and found
                // ancestors. Duplicates are harmless.
                if (Directory.Exists(Path.Combine(workingDir, "Configs")) && Directory.Exists(Path.Combine(workingDir, "Mods")))
                {
                    Directory.SetCurrentDirectory(workingDir);
                    return true;
                }
            }

            // Lists every candidate that was checked, so the user can see where the search looked.
            var errorMessage = Localizer.Do($"Could not find the required files within any of the following directories: {toCheck.NonNull().TextList()}.  Is your working path set correctly? The Server should be run with Server as the working directory");
            ReportStartupError(errorMessage);
            return false;
        }

        private static void ReportStartupError(LocString message)
        {
            Log.WriteLine(message);
            // The failure is also sent over IPC, which only writes output when consoleIPC is set.
            SendIpc("SERVER_INITIALIZATION_FAILED", message);
            // Blocks until the user dismisses the box; without a UI there is none to show.
            if (EnvironmentData.IsInteractive) MessageBox.Show(message);
        }

        /// <summary>
        /// Grays out the Close item of the console window's system menu. Returns EnableMenuItem's
        /// result, which is the item's previous state, or -1 when there is no console window.
        /// </summary>
        public static int DisableConsoleClose()
        {
            IntPtr closeHandle = NativeMethods.GetConsoleWindow();
            if (closeHandle != IntPtr.Zero)
            {
                return NativeMethods.EnableMenuItem(NativeMethods.GetSystemMenu(closeHandle, false), NativeMethods.SC_CLOSE, NativeMethods.MF_GRAYED);
            }
            else
            {
                return -1;
            }
        }

        public static void RestoreConsoleClose(int state)
        {
            IntPtr closeHandle = NativeMethods.GetConsoleWindow();
            // Skips the restore when disabling had failed. ORing the saved state into MF_ENABLED
            // re-enables Close and puts back the other flags it had before.
            if (state >= 0 && closeHandle != IntPtr.Zero)
            {
                NativeMethods.EnableMenuItem(NativeMethods.GetSystemMenu(closeHandle, false), NativeMethods.SC_CLOSE, NativeMethods.MF_ENABLED | state);
            }
        }

        public static async Task<bool> StartAsync(StartupInfo startupInfo)
        {
            // Started first, because SendIpc writes through this context and StopAsync shuts it
            // down last.
            ConsoleSynchronizationContext.Instance.Start();

            // Registered before any other startup work, so a signal during startup still sets
            // ShutDowned and RunAsync can finish.
            ShutdownHooks.AddShutdownHook(() => { ShutDowned.Set(); });

            Log.Writer = NLogWriter.ConfigureLogging();
            StreamPool.Initialize(false);

            // If any of the error happens in one of the threads, we want to log it
            Application.ThreadException += ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            // A failed directory check returns before the editor registration and before Close is
            // disabled, so there is nothing to restore.
            if (!CheckWorkingDirectory()) { return false;  }
            RegisterCustomTypes();
            // Saved so StopAsync can restore the console's Close item on the way out.
            previousConsoleCloseState = DisableConsoleClose();

            try
            {
                var pluginManager = new PluginManager();
                await pluginManager.InitializeAsync(startupInfo);

                // The success message is sent before serverInitialized is set; if either step
                // throws, the catch treats the start as failed.
                SendIpc("SERVER_INITIALIZATION_FINISHED");
                serverInitialized = true;
            }
            catch (Exception ex)
            {
                // When a PluginError can be obtained from the exception, its plugin and localized
                // message form the report.
                if (ExceptionUtils.TryFindExceptionOfType<PluginError>(ex, out var pluginError))
                {
                    var errorMessage = Localizer.Do($"Failed to start the server. {pluginError.Plugin}: {pluginError.LocalizedMessage}");
                    
                    // An AddressTakenError gets its own IPC code; every other plugin error is sent
                    // as a general initialization failure.
                    var ipcMessage = pluginError is AddressTakenError
                        ? "SERVER_ADDRESS_UNAVAILABLE"
                        : "SERVER_INITIALIZATION_FAILED";
                    
                    SendIpc(ipcMessage, errorMessage);
                    Log.WriteErrorLine(errorMessage); // No need to send twice
                }
                else
                {
                    // Outside test mode the IPC message is short and points to the log folder; in
                    // test mode it carries the full pretty-printed exception.
                    if (startupInfo.TestMode == null)
                    {
                        SendIpc("SERVER_INITIALIZATION_FAILED", Localizer.DoStr("The server crashed with error '" + ex.Message + "' and you can't play. Check logs in 'Eco_Data\\Server\\Logs' for more information."));
                    }
                    else
                    {
                        SendIpc("SERVER_INITIALIZATION_FAILED", Localizer.DoStr("The server crashed with error:\n" + ex.ToStringPretty()));
                    }
                    Log.WriteErrorLine(Localizer.DoStr("Failed to start the server. Exception was " + ex.ToStringPretty()));
                }

                // Test mode writes three files. The results file gets "Server failed to start"
                // with two line breaks. The main report adds the exception header and exception
                // text. The full report adds a dashed separator as well.
                if (startupInfo.TestMode != null)
                {
                    // The Dump folder is created first because File.AppendAllText does not create
                    // missing directories.
                    if (!Directory.Exists("Dump"))
                    {
                        Directory.CreateDirectory("Dump");
                    }

                    string reportResult = "Server failed to start" + "\r\n\r\n";


                    string reportFull = reportResult + "=====EXCEPTION in Server Loading=====" + "\r\n\r\n";
                    reportFull += ex.ToStringPretty() + "\r\n\r\n";

                    string reportResultIsNotUnique = reportFull;

                    reportFull += "----------------------------------------------" + "\r\n\r\n";

                    File.AppendAllText(@"./Dump/AutomatedTestReport.log", reportResultIsNotUnique);
                    File.AppendAllText(@"./Dump/AutomatedFULLTestReport.log", reportFull);
                    File.AppendAllText(@"./Dump/AutomatedRESULTSONLYTestReport.log", reportResult);
                    return false;
                }

                // When a user is reading the console, pauses five seconds before returning;
                // redirected runs return at once.
                if (!Console.IsInputRedirected)
                {
                    Thread.Sleep(5000);
                }
                return false;
            }

            // The title shows the configured game server port and the exit keys.
            Console.Title = Localizer.DoStr($"Eco Server (:{NetworkManager.Config.GameServerPort}). Press Ctrl + C or Ctrl + Break to exit.");

            // Make sure there is a save.
            using (new TimedTask(Localizer.DoStr("Saving world"), true))
            {
                // Saving comes before the head backup, so the backup is taken only after this
                // flush has finished.
                await StorageManager.UnlockSaveAndFlushAsync();
            }

            await BackupPlugin.Obj.DoHeadBackupAsync();
            return true;
        }

        public static async Task RunAsync(IHostApplicationLifetime applicationLifetime, StartupInfo startupInfo)
        {
            // Runs with GenerateDefault or RunLocalization read no console input and ask the host
            // to stop straight away.
            bool useInput = !startupInfo.GenerateDefault && !startupInfo.RunLocalization;
            // The input reader runs on a background thread, so a blocked ReadLine does not keep
            // the process alive.
            if (useInput)
            {
                // Spawn new worker thread just to wait for command to shutdown server gracefully. Otherwise Ctrl+C in Console is immediate.
                new Thread(param => WaitForExitCommand((IHostApplicationLifetime)param))
                    {
                        IsBackground = true,
                        Name = "Input Thread",
                    }.Start(applicationLifetime);
                // Opened only in an interactive session; closing the window asks the host to stop.
                if (EnvironmentData.IsInteractive) UI.ServerWindow.Open(applicationLifetime.StopApplication);
            }
            else
            {
                // The stop is requested at once, but the method still waits on ShutDowned below
                // before calling StopAsync.
                applicationLifetime.StopApplication();
            }

            // waiting for shutdown...
            await AsyncFactory.FromWaitHandle(ShutDowned);
            UI.ServerWindow.Close();

            // Console close button, or external signal was fired stopping Eco normally
            // tell host to stop the server
            applicationLifetime.StopApplication();

            // Runs after the host has been asked to stop, which saves, shuts down plugins and
            // releases resources.
            await StopAsync();
        }

        private static void WaitForExitCommand(IHostApplicationLifetime applicationLifetime)
        {
            try
            {
                // The loop ends on a stop request, on end of input (null), or on any line
                // containing "exit", such as "exit now" or "please exit". The token is only
                // checked between lines, because ReadLine blocks.
                while (!applicationLifetime.ApplicationStopping.IsCancellationRequested)
                {
                    string line = Console.ReadLine();
                    if (line == null) { break; }
                    if (line.Contains("exit"))
                    {
                        // normal shutdown
                        applicationLifetime.StopApplication();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example when no console is available, is logged and ends this
                // thread; shutdown then has to come from the window or signals.
                Log.WriteLine(Localizer.DoStr("Caught an exception checking for console input, console input disabled. (probably safe to ignore)"));
                Log.WriteLine(Localizer.DoStr(ex.Message));
            }
        }

        private static void SendIpc(string ipcMessage, LocString? error = default)
        {
            // Nothing is written unless the consoleIPC valueless argument is present.
            if (!CommandLine.GetValuelessArg("consoleIPC"))
            {
                return;
            }
            // The port comes from NetworkManager's config when that singleton exists; otherwise it
            // is -1, as in a failure before networking is set up, which gives
            // {"Port":-1,"Error":"..."}.
            var socket = Singleton<NetworkManager>.Obj != null ? NetworkManager.Config : null;
            var ipcJson = new JObject
            {
                ["Port"] = socket?.GameServerPort ?? -1,
            };
            // The Error key is added only when an error message was passed.
            if (error != null)
            {
                ipcJson["Error"] = error?.ToString();
            }
            // The compact JSON is formatted into one IPC line and written through the console
            // synchronization context.
            ConsoleSynchronizationContext.Instance.Send(state => Console.WriteLine(ConsoleIpc.FormatLine(ipcMessage, ipcJson.ToString(Formatting.None))), null);
        }

        public static async Task StopAsync()
        {
            // Saving is skipped when startup never reached serverInitialized, so a
            // half-initialized world is not written.
            if (serverInitialized)
            {
                using (new TimedTask(Localizer.DoStr("Saving"), true))
                {
                    await StorageManager.SaveAndFlushAsync();
                }
            }

            // Falls back to a completed task when no PluginManager instance exists, for example
            // after an early startup failure.
            await (PluginManager.Obj?.ShutdownAsync() ?? Task.CompletedTask);

            // After plugins stop, disposables are released, the summary and the final
            // SERVER_SHUTDOWN line are written, and only then is the console context shut down and
            // NLog flushed, so those last lines are not lost.
            Dispository.DisposeAll();
            Log.WriteLine(Localizer.DoStr("Shutdown finished"));
            Log.WriteErrorsSummary();
            SendIpc("SERVER_SHUTDOWN");
            ConsoleSynchronizationContext.Instance.Shutdown();
            NLogWriter.Flush();
            // Restoring last puts back the console Close item using the state saved during
            // startup.
            RestoreConsoleClose(previousConsoleCloseState);
        }

        /// <summary>
        /// Logs exceptions that go unhandled on any thread of the app domain.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) { Log.WriteException((Exception)e.ExceptionObject); }
        /// <summary>
        /// Logs unhandled exceptions raised on Windows Forms UI threads.
        /// </summary>
        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e) { Log.WriteException(e.Exception); }
    }
}
