namespace Eco.Simulation
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Shared.Localization;

    /// <summary>Ticks the animal simulation four times a second while the server runs.</summary>
    [Priority(-20)]
    public class AnimalSimPlugin : IThreadedPlugin, IShutdownablePlugin, IServerPlugin
    {
        RepeatableActionWorker tickWorker;

        public string GetCategory() => Localizer.DoStr("Simulation");

        public string GetStatus() => EcoSim.Obj == null ? string.Empty : Localizer.Do($"{EcoSim.AnimalSim.All.Count()} animals, {EcoSim.AnimalSim.All.Count(a => a.IsMoving)} moving; {EcoSim.AnimalSim.PerfStats.Collect().Trim()}");

        public override string ToString() => Localizer.DoStr("Animals");

        public void Run()
        {
            this.tickWorker = PeriodicWorkerFactory.Create(TimeSpan.FromMilliseconds(250), () => EcoSim.AnimalSim?.Tick());
            this.tickWorker.Start();
        }

        public Task ShutdownAsync() => this.tickWorker?.ShutdownAsync() ?? Task.CompletedTask;
    }
}
