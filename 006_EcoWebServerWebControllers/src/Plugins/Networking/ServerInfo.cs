namespace Eco.Plugins.Networking
{
    using System.Linq;
    using Eco.Gameplay.Disasters;
    using Eco.Gameplay.Players;
    using Eco.Shared.Time;
    using Eco.Simulation.Time;

    /// <summary>What a server list shows of this server.</summary>
    public class ServerInfo
    {
        /// <summary>Seconds of world time until the meteor hits; 0 when no meteor comes.</summary>
        public double TimeLeft { get; set; }
        public int OnlinePlayers { get; set; }
        public int TotalPlayers { get; set; }
        /// <summary>Players online who stand in the world.</summary>
        public int ActiveAndOnlinePlayers { get; set; }

        public static ServerInfo Now()
        {
            var online = UserManager.OnlineUsers.ToList();
            var meteor = DisasterPlugin.Settings;
            return new ServerInfo
            {
                TimeLeft = meteor.CreateMeteor ? System.Math.Max(0, TimeUtil.DaysToSeconds(meteor.DaysUntilMeteor) - WorldTime.Seconds) : 0,
                OnlinePlayers = online.Count,
                TotalPlayers = UserManager.Users.Count,
                ActiveAndOnlinePlayers = online.Count(user => user.EnteredWorld),
            };
        }
    }
}
