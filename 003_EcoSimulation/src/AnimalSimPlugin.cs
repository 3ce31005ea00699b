namespace Eco.Simulation
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;

    /// <summary>Ticks the animal simulation four times a second while the server runs; its tab in the server window lists the animals.</summary>
    [Priority(-20)]
    public class AnimalSimPlugin : IThreadedPlugin, IShutdownablePlugin, IServerPlugin, IGUIPlugin, IHasDisplayTabs, IDisplayTab
    {
        RepeatableActionWorker tickWorker;

        public string GetCategory() => Localizer.DoStr("Simulation");

        public string GetStatus() => EcoSim.AnimalSim == null ? string.Empty : Localizer.Do($"{EcoSim.AnimalSim.All.Count()} animals, {EcoSim.AnimalSim.All.Count(a => a.IsMoving)} moving");

        public override string ToString() => Localizer.DoStr("Wildlife");

        /// <summary>The status, the ticks per second since the last call, and each animal's species, state and block.</summary>
        public string GetDisplayText()
        {
            if (EcoSim.AnimalSim == null) return null;
            var text = new StringBuilder().AppendLine(this.GetStatus()).AppendLine(EcoSim.AnimalSim.PerfStats.Collect());
            foreach (var animal in EcoSim.AnimalSim.All.OrderBy(a => a.Species.Name))
                text.AppendLine($"{animal.Species.DisplayName} {animal.State} at {animal.Position.XYZi()}");
            return text.ToString();
        }

        public void Run()
        {
            this.tickWorker = PeriodicWorkerFactory.Create(TimeSpan.FromMilliseconds(250), () => EcoSim.AnimalSim?.Tick());
            this.tickWorker.Start();
        }

        public Task ShutdownAsync() => this.tickWorker?.ShutdownAsync() ?? Task.CompletedTask;
    }
}
