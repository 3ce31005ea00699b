using System;
using System.Threading.Tasks;
using Eco.Core.Plugins;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Core.Utils.Threading;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Shared.Services;
using Eco.Shared.Utils;

namespace Eco.Simulation.Time
{
    [LocDisplayName("TimePlugin")]
    public class TimePlugin : IThreadedPlugin, IShutdownablePlugin, IServerPlugin, ISaveablePlugin, IInitializablePlugin
    {
        private readonly WorldTime worldTime;
        private readonly RepeatableActionWorker saveWorker;

        public TimePlugin()
        {
            // World time is stored under the key "Time" and is created when no saved copy exists.
            this.worldTime = StorageManager.LoadOrCreate<WorldTime>("Time");
            // The save interval is read once here, so later edits to SaveFrequency do not change
            // this worker. Each run saves the world: every saveable plugin, this one included, marks
            // its records, which are then written.
            this.saveWorker = PeriodicWorkerFactory.Create(span: TimeSpan.FromSeconds(StorageManager.Config.SaveFrequency),
                action: () => StorageManager.SaveAndFlushAsync().Wait());
        }

        public string GetCategory() => Localizer.DoStr("System");
        public string GetStatus() => TimeFormatter.FormatSpanLongTrickery(WorldTime.Seconds);

        public override string ToString() => Localizer.DoStr("Time");

        public void Run()
        {
            this.saveWorker.Start();
        }

        public async Task ShutdownAsync()
        {
            // The worker stops before the final save, so a periodic save cannot run during it.
            await this.saveWorker.ShutdownAsync();
            this.SaveAll();
        }

        public void SaveAll()
        {
            WorldTime.ResetOffset();
            StorageManager.Obj.MarkDirty(this.worldTime);
        }

        public void Initialize(TimedTask timer)
        {
            WorldTime.ResetOffset();
        }
    }
}
