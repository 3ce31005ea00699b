/*
 * Every five minutes, or whenever ForceSend is called, this listener collects every stat path from
 * the stat manager. It samples each path over the last two in-game days and queues the results on
 * the plugin as one list of GameServerStatV1 datasets. Initialize starts the worker and Shutdown
 * stops it, so Shutdown needs a prior Initialize.
 */
using System;
using System.Linq;
using Eco.Core.Utils.Threading;
using Eco.Gameplay.Players;
using Eco.Shared;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.Simulation.Time;
using Eco.Stats;
using Eco.Twitch.Shared.Models.Datasets;
using Eco.Twitch.Shared.Models.Datasets.V1;
using Eco.WebServer.Utils;

namespace Eco.Integrations.Twitch.Datasets.Listeners
{
    [EBSDatasetListener]
    internal class ServerStatsListener : IDatasetListener
    {
        private const int UpdatePeriodInMinutes = 5;

        private readonly TwitchPlugin twitchPlugin;
        private IntervalActionWorker updateWorker;

        public ServerStatsListener(TwitchPlugin twitchPlugin)
        {
            this.twitchPlugin = twitchPlugin;
        }

        public void ForceSend()
        {
            SendLatestStats();
        }

        public void Initialize()
        {
            updateWorker = PeriodicWorkerFactory.CreateWithInterval(TimeSpan.FromMinutes(UpdatePeriodInMinutes), ForceSend);
            updateWorker.Start();
        }

        public void Shutdown()
        {
            updateWorker.Shutdown();
            updateWorker = null;
        }

        public void StreamerConnected(User user) { }

        private void SendLatestStats()
        {
            // Each entry's key becomes the stat's Category, and its value is what gets sampled
            // below.
            var serverStats = AutoSingleton<StatInfoManager>.Obj.Root.GetStatPaths("");

            float endDay = (float)TimeUtil.SecondsToDays(WorldTime.Seconds);
            // The window is two days ending now, clamped at day 0: at day 1.5 it spans 0 to 1.5,
            // and at day 5 it spans 3 to 5.
            float startDay = Mathf.Max(0f, endDay - 2f);

            var gameServerStats = serverStats.Select(stat =>
                {
                    // Yields the stat's info, its time/value pairs and the sampling interval; the
                    // pairs are split into parallel Times and Values arrays.
                    var (info, timeValues, interval) = StatUtils.GetGraphValuesFromDayRange(stat.Value, startDay, endDay); 
                    return new GameServerStatV1()
                    {
                        Name = info.Name,
                        DisplayName = info.DisplayName,
                        Category = stat.Key,
                        Times = timeValues.Select(x => x.Time).ToArray(),
                        Values = timeValues.Select(x => x.Value).ToArray(),
                        Interval = interval,
                        Unit = info.Unit
                    };
                });

            // Select is lazy, so ToList runs the sampling here, once per send, and Cast upcasts
            // each stat to TwitchDataset for the batch call.
            var tagetList = gameServerStats.Cast<TwitchDataset>().ToList();

            twitchPlugin.QueueDatasetForUpdate(nameof(GameServerStatV1), tagetList);
        }
    }
}
