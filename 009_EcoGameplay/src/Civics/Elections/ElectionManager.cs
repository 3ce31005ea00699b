namespace Eco.Gameplay.Civics.Elections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Systems;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Settlements;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Starts elections and ends each once its time is up (checked every few seconds).</summary>
    public class ElectionManager : Singleton<ElectionManager>, IServerPlugin, IThreadedPlugin, IShutdownablePlugin
    {
        IWorker worker;

        public string GetStatus() => Localizer.Do($"{this.CurrentElections(null).Count()} elections running");
        public string GetCategory() => Localizer.DoStr("Civics");

        /// <summary>The running elections of the settlement (all settlements, when null).</summary>
        public IEnumerable<Election> CurrentElections(Settlement settlement) =>
            Registrars.Get<Proposable>().OfType<Election>().Where(e => !e.Finished && e.State == ProposableState.Active && (settlement == null || e.Settlement == settlement));

        /// <summary>Starts a yes/no election of the settlement that carries out <paramref name="actions"/> if "Yes" wins.</summary>
        public Election StartElection(User creator, Settlement settlement, string name, ElectionProcess process, params CivicAction[] actions)
        {
            var election = new Election { Name = name, Creator = creator, Settlement = settlement, Process = process };
            election.SetYesNoChoices();
            election.ActionsOnComplete.AddRange(actions);
            election.EndDateTime = DateTime.Now.AddSeconds(process?.DurationSeconds ?? 24 * 60 * 60);
            CivicsRegistry.Activate(election);
            Election.ElectionStartedEvent.Invoke(election);
            return election;
        }

        /// <summary>Ends the elections whose end time has passed.</summary>
        public void FinishDueElections() => this.CurrentElections(null).Where(e => e.EndDateTime <= DateTime.Now).ToList().ForEach(e => e.Finish());

        public void Run()
        {
            this.worker = PeriodicWorkerFactory.Create(TimeSpan.FromSeconds(5), this.FinishDueElections);
            this.worker.Start();
        }

        public System.Threading.Tasks.Task ShutdownAsync()
        {
            return this.worker?.ShutdownAsync() ?? System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
