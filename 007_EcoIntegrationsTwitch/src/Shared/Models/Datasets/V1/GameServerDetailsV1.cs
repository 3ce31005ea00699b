namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    using System;

    /// <summary>The game server: how to join, what it is, its meteor and players.</summary>
    public class GameServerDetailsV1 : TwitchDataset
    {
        /// <summary>The id viewers join with; empty when joining from Twitch is off.</summary>
        public Guid ServerID { get; set; }
        public bool SubscriberOnlyServer { get; set; }
        public string ServerVersion { get; set; }
        public string Description { get; set; }
        public string DetailedDescription { get; set; }
        public bool HasMeteor { get; set; }
        public double SecondsUntilImpact { get; set; }
        public int PlayersOnline { get; set; }
        public int TotalPlayers { get; set; }
        public int ActiveAndOnlinePlayers { get; set; }
        public double ElapsedSeconds { get; set; }
    }
}
