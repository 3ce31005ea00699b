/*
 * Keeps the server-details dataset current by building a GameServerDetailsV1 snapshot and queuing
 * it on the plugin. A fresh snapshot is sent on meteor state changes, impacts and impact-time
 * updates. It is also sent when a config parameter changes on the network manager or the plugin,
 * and every two minutes from a periodic worker. Initialize adds the handlers and starts the
 * worker; Shutdown removes the same handlers and stops the worker, so it needs a prior Initialize.
 */
using System;
using Eco.Core.Utils;
using Eco.Core.Utils.Threading;
using Eco.Gameplay.Disasters;
using Eco.Gameplay.Players;
using Eco.Plugins.Networking;
using Eco.Shared.IoC;
using Eco.Shared.Utils;
using Eco.Simulation.Time;
using Eco.Twitch.Shared.Models.Datasets;
using Eco.Twitch.Shared.Models.Datasets.V1;

namespace Eco.Integrations.Twitch.Datasets.Listeners
{
    [EBSDatasetListener]
    internal class ServerDetailsDatasetListener : IDatasetListener
    {
        /// <summary>
        /// Minutes between periodic sends, converted to a TimeSpan for the worker.
        /// </summary>
        private const int UpdatePeriodInMinutes = 2;
        
        private readonly TwitchPlugin twitchPlugin;
        /// <summary>
        /// Created in Initialize and set back to null in Shutdown.
        /// </summary>
        private IntervalActionWorker updateWorker;

        public ServerDetailsDatasetListener(TwitchPlugin twitchPlugin)
        {
            this.twitchPlugin = twitchPlugin;
        }

        public void Initialize()
        {
            MeteorObject.MeteorStateChangedEvent.Add(MeteorDestroyedEvent);
            MeteorObject.MeteorImpactedEvent.Add(SendLatestData);
            MeteorObject.MeteorTimeUpdatedEvent.Add(MeteorImactTimeUpdatedEvent);
            NetworkManager.Obj.ParamChanged.Add(OnConfigParamChanged);
            twitchPlugin.ParamChanged.Add(OnConfigParamChanged);

            updateWorker = PeriodicWorkerFactory.CreateWithInterval(TimeSpan.FromMinutes(UpdatePeriodInMinutes), ForceSend);
            updateWorker.Start();
        }

        public void Shutdown()
        {
            // Removes exactly the delegates added in Initialize, so the events stop calling into
            // this listener.
            MeteorObject.MeteorStateChangedEvent.Remove(MeteorDestroyedEvent);
            MeteorObject.MeteorImpactedEvent.Remove(SendLatestData);
            MeteorObject.MeteorTimeUpdatedEvent.Remove(MeteorImactTimeUpdatedEvent);
            NetworkManager.Obj.ParamChanged.Remove(OnConfigParamChanged);
            twitchPlugin.ParamChanged.Remove(OnConfigParamChanged);

            updateWorker.Shutdown();
            updateWorker = null;
        }

        public void ForceSend()
        {
            SendLatestData();
        }

        /// <summary>
        /// The exists flag is ignored; any meteor state change triggers a full resend.
        /// </summary>
        private void MeteorDestroyedEvent(bool exists)
        {
            SendLatestData();
        }

        private void MeteorImactTimeUpdatedEvent()
        {
            SendLatestData();
        }

        /// <summary>
        /// Which owner or parameter changed does not matter; every change rebuilds the whole
        /// snapshot.
        /// </summary>
        private void OnConfigParamChanged(object owner, string param)
        {
            SendLatestData();
        }

        private void SendLatestData()
        {
            var serverInfo = NetworkManager.GetServerInfo();
            var details = new GameServerDetailsV1()
            {
                ServerID = Singleton<TwitchPluginConfig>.Obj.TwitchJoinEnabled ? NetworkManager.ServerID : Guid.Empty,
                SubscriberOnlyServer = Singleton<TwitchPluginConfig>.Obj.SubscriberOnlyServer,
                ServerVersion = Shared.EcoVersion.Version,
                Description = NetworkManager.Config.Description,
                DetailedDescription = NetworkManager.Config.DetailedDescription,
                HasMeteor = DisasterPlugin.Settings.CreateMeteor,
                SecondsUntilImpact = serverInfo.TimeLeft,
                PlayersOnline = serverInfo.OnlinePlayers,
                TotalPlayers = serverInfo.TotalPlayers,
                ActiveAndOnlinePlayers = serverInfo.ActiveAndOnlinePlayers,
                ElapsedSeconds = WorldTime.Seconds
            };

            twitchPlugin.QueueDatasetForUpdate(details);
        }

        /// <summary>
        /// Server details do not depend on the streamer, so a connection needs no action here.
        /// </summary>
        public void StreamerConnected(User user) { }
    }
}
