/*
 * Hosts RouteManager as a threaded plugin. After world generation, the constructor triggers a
 * quick cache build, and every 100 ms a worker runs Update inside the singleton's Modify. Run
 * subscribes to block events and starts the worker at below-normal priority, and shutdown waits
 * for the worker to stop.
 */
using Eco.Core.Utils;
using Eco.Core.Utils.Threading;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.WorldGenerator;

namespace Eco.Simulation.RouteProbing
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Core.Plugins;
    using Core.Plugins.Interfaces;
    using Shared;
    using Shared.Serialization;
    
    using Core.Serialization;

    [Localized(false, true, "", false)]
    public class RouteProbingPlugin : SimplePlugin<RouteManager>, IThreadedPlugin, IShutdownablePlugin, IServerPlugin, ICommandablePlugin
    {
        private readonly RepeatableActionWorker                   updateWorker;
        /// <summary>
        /// The Re-Scan command only clears the cache; while not disabled, the next worker Update
        /// rebuilds it fully.
        /// </summary>
        public           void                 GetCommands(Dictionary<string, Action> nameToFunction) => nameToFunction.Add(Localizer.DoStr("Re-Scan"), RouteManager.Clear);

        public RouteProbingPlugin() : base("RouteProbing")
        {
            WorldGeneratorPlugin.OnFinishGenerate.Add(() => RouteManager.InitRouteCache(true));
            updateWorker = PeriodicWorkerFactory.Create(TimeSpan.FromMilliseconds(100), () => Singleton<RouteManager>.Obj.Modify(manager => manager.Update()));
        }
        
        public void Run() 
        {
            RouteManager.SubscribeBlockUpdateEvents();
            updateWorker.Start(ThreadPriorityTaskFactory.BelowNormal);
        }

        public Task ShutdownAsync() => updateWorker.ShutdownAsync();
    }
}
