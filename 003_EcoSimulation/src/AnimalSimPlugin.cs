namespace Eco.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.Agents.AI;
    using Eco.Simulation.RouteProbing;
    using Eco.Simulation.Types;
    using BlockWorld = Eco.World.World;

    /// <summary>
    /// Ticks the animal simulation four times a second while the server runs. Its tab in the server window lists the animals;
    /// its menu spawns an animal that runs between the two columns of its settings, with its behaviour shown, and stops that.
    /// </summary>
    [Priority(10)]
    public class AnimalSimPlugin : IThreadedPlugin, IShutdownablePlugin, IServerPlugin, IGUIPlugin, IHasDisplayTabs, IDisplayTab, IConfigurablePlugin, IEditablePlugin, ICommandablePlugin
    {
        readonly PluginConfig<AnimalSimConfig> config = new PluginConfig<AnimalSimConfig>("Wildlife");
        RepeatableActionWorker tickWorker;

        public IPluginConfig PluginConfig => this.config;
        public ThreadSafeAction<object, string> ParamChanged { get; set; } = new ThreadSafeAction<object, string>();
        public object GetEditObject() => this.config.Config;
        public void OnEditObjectChanged(object o, string param) => this.config.Save();

        public string GetCategory() => Localizer.DoStr("Simulation");

        public string GetStatus() => EcoSim.AnimalSim == null ? string.Empty : Localizer.Do($"{EcoSim.AnimalSim.All.Count()} animals, {EcoSim.AnimalSim.All.Count(a => a.IsMoving)} moving");

        public override string ToString() => Localizer.DoStr("Wildlife");

        /// <summary>The status, the ticks per second since the last call, the behaviour of the animal shown, and each animal's species, state and block.</summary>
        public string GetDisplayText()
        {
            if (EcoSim.AnimalSim == null) return null;
            var text = new StringBuilder().AppendLine(this.GetStatus()).AppendLine(EcoSim.AnimalSim.PerfStats.Collect());
            var shown = BehaviorDebug.CurrentDebugging;
            if (shown != null) text.AppendLine($"Shown: {shown}").Append(BehaviorDebug.LastComposedResult).AppendLine(BehaviorDebug.TickSummary.LastOrDefault()).AppendLine();
            foreach (var animal in EcoSim.AnimalSim.All.OrderBy(a => a.Species.Name))
                text.AppendLine($"{animal.Species.DisplayName} {animal.State} at {animal.Position.XYZi()}");
            return text.ToString();
        }

        public void GetCommands(Dictionary<string, Action> nameToFunction)
        {
            nameToFunction.Add(Localizer.DoStr("Run an animal there and back"), this.RunAnimal);
            nameToFunction.Add(Localizer.DoStr("Stop showing its behaviour"), BehaviorDebug.Clear);
        }

        /// <summary>Spawns an animal of the configured species on the From column, sets it running to the To column and back, and shows its behaviour.</summary>
        void RunAnimal()
        {
            var settings = this.config.Config;
            var species = EcoSim.AllSpecies.OfType<AnimalSpecies>().FirstOrDefault(s => s.Name.EqualsCaseInsensitive(settings.RunSpecies));
            var from = Ground(settings.FromX, settings.FromZ);
            var to = Ground(settings.ToX, settings.ToZ);
            if (species == null || !from.IsValid || !to.IsValid)
            {
                Log.WriteWarningLine(Localizer.Do($"No {settings.RunSpecies} can run from ({settings.FromX}, {settings.FromZ}) to ({settings.ToX}, {settings.ToZ}): no such species or no walkable ground there."));
                return;
            }
            var animal = EcoSim.AnimalSim.SpawnAnimal(species, from, null);
            var running = RunningBrain.SetupAnimal(animal, (Vector3i)from, (Vector3i)to, settings.Flee);
            BehaviorDebug.Set(animal);
            Log.WriteLine(running ? Localizer.Do($"{species.DisplayName} runs from {from} to {to} and back") : Localizer.Do($"{species.DisplayName} at {from} finds no route to {to} yet"));
        }

        /// <summary>Where an animal stands on a column's walkable ground; invalid when there is none.</summary>
        static WorldPosition3i Ground(int x, int z) =>
            WorldPosition3i.TryCreate(new Vector3i(x, 0, z), out var column) ? RouteManager.NearestWalkablePathPosAbove(column.X_Z(BlockWorld.MaxYCache[column]), 2) : WorldPosition3i.Invalid;

        public void Run()
        {
            this.tickWorker = PeriodicWorkerFactory.Create(TimeSpan.FromMilliseconds(250), () => EcoSim.AnimalSim?.Tick());
            this.tickWorker.Start();
        }

        public Task ShutdownAsync() => this.tickWorker?.ShutdownAsync() ?? Task.CompletedTask;
    }
}
