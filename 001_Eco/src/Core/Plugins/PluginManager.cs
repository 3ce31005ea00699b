namespace Eco.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Server;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>
    /// Finds every <see cref="IServerPlugin"/> class in the Eco assemblies, creates and initializes
    /// them in priority order (<see cref="PriorityAttribute"/>), starts their work, and shuts them down.
    /// </summary>
    public class PluginManager : Singleton<PluginManager>
    {
        readonly List<PluginRegistration> registrations = new List<PluginRegistration>();
        readonly List<Action> whenInited = new List<Action>();

        /// <summary>The running plugin manager, for plugins that act on the server as a whole.</summary>
        public static PluginManager Controller => Obj;

        public bool Inited { get; private set; }

        /// <summary>Asks the server to stop with <paramref name="exitCode"/>; the server sets how (<see cref="OnFireShutdown"/>).</summary>
        public void FireShutdown(ApplicationExitCodes exitCode)
        {
            Environment.ExitCode = (int)exitCode;
            OnFireShutdown?.Invoke(exitCode);
        }

        /// <summary>What stops the server when a plugin asks for it.</summary>
        public static Action<ApplicationExitCodes> OnFireShutdown { get; set; }

        public static T GetPlugin<T>() where T : class => Obj?.registrations.Select(r => r.Plugin).OfType<T>().FirstOrDefault();

        /// <summary>Runs the action now when every plugin is initialized, else as soon as they are.</summary>
        public void RunIfOrWhenInited(Action action)
        {
            lock (this.whenInited)
            {
                if (!this.Inited) { this.whenInited.Add(action); return; }
            }
            action();
        }

        public async Task InitializeAsync(StartupInfo startupInfo)
        {
            new StorageManager();
            foreach (var type in FindPluginTypes())
            {
                IServerPlugin plugin;
                try { plugin = (IServerPlugin)Activator.CreateInstance(type); }
                catch (TargetInvocationException e) { throw new PluginError(null, Localizer.Do($"{type.Name} could not be created: {e.InnerException?.Message}"), e.InnerException); }
                this.registrations.Add(new PluginRegistration { Plugin = plugin, Priority = type.GetCustomAttribute<PriorityAttribute>()?.Priority ?? 0 });
            }
            this.registrations.Sort((a, b) => a.Priority.CompareTo(b.Priority));

            foreach (var registration in this.registrations)
            {
                try
                {
                    using var timer = new TimedTask(Localizer.Do($"Initializing {registration}"), true);
                    if (registration.Plugin is IInitializablePlugin initializable) await Task.Run(() => initializable.Initialize(timer));
                }
                catch (Exception e) when (!(e is PluginError))
                {
                    throw new PluginError(registration.Plugin, Localizer.DoStr(e.Message), e);
                }
            }

            // Every Eco assembly is loaded by now, so the texts of all of them are extracted.
            if (startupInfo.RunLocalization) LocalizationAssemblyParser.Extract();

            Action[] pending;
            lock (this.whenInited) { this.Inited = true; pending = this.whenInited.ToArray(); this.whenInited.Clear(); }
            foreach (var action in pending) action();

            foreach (var registration in this.registrations)
            {
                if (registration.Plugin is IThreadedPlugin threaded) threaded.Run();
                if (registration.Plugin is IWorkerPlugin workerPlugin)
                {
                    var repeatable = workerPlugin.GetType().GetCustomAttribute<WorkerAttribute>()?.Repeatable ?? true;
                    registration.Worker = new RepeatableActionWorker(workerPlugin.DoWork, TimeSpan.Zero, repeatable) { Name = registration.ToString() };
                    registration.Worker.Start();
                }
                registration.Started = true;
            }
        }

        /// <summary>Stops the plugins in the reverse of their start order; a failure is logged and the others still stop.</summary>
        public async Task ShutdownAsync()
        {
            foreach (var registration in Enumerable.Reverse(this.registrations).Where(r => r.Started))
            {
                try
                {
                    if (registration.Worker != null) await registration.Worker.ShutdownAsync();
                    if (registration.Plugin is IShutdownablePlugin shutdownable) await shutdownable.ShutdownAsync();
                    registration.Started = false;
                }
                catch (Exception e) { Log.WriteError(Localizer.Do($"Failed to shut down {registration}"), e); }
            }
        }

        /// <summary>Every plugin, in priority order.</summary>
        public void ForEach(Action<IServerPlugin> action) => this.registrations.Select(r => r.Plugin).ToArray().ForEach(action);

        /// <summary>Every plugin, ordered by name, as they are shown.</summary>
        public void OrderedForEach(Action<IServerPlugin> action) => this.registrations.Select(r => r.Plugin).OrderBy(p => p.ToString(), StringComparer.OrdinalIgnoreCase).ToArray().ForEach(action);

        /// <summary>Plugin classes of the Eco assemblies beside the server, which are loaded first.</summary>
        static IEnumerable<Type> FindPluginTypes()
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(baseDir, "Eco*.dll"))
            {
                try { Assembly.Load(AssemblyName.GetAssemblyName(file)); }
                catch (BadImageFormatException) { }
            }
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name.StartsWith("Eco", StringComparison.Ordinal))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(IServerPlugin).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.FullName, StringComparer.Ordinal);
        }
    }
}
