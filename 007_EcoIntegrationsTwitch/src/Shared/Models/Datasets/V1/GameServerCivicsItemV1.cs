namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    using System;
    using System.Collections.Generic;

    /// <summary>An election with its votes: users' first choices and Twitch votes (raw, by viewer, and weighted, by choice).</summary>
    public class GameServerCivicsItemV1
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public int EligableVoters { get; set; }
        public bool Finished { get; set; }
        /// <summary>Number of users whose first choice it is, by choice id.</summary>
        public Dictionary<int, int> UserVotes { get; set; }
        /// <summary>The choice id of each viewer's vote, by viewer id.</summary>
        public Dictionary<string, int> TwitchVotes { get; set; }
        public Dictionary<string, int> SubscriberTwitchVotes { get; set; }
        public Dictionary<int, float> WeightedTwitchVotes { get; set; }
        public Dictionary<int, float> WeightedSubscriberTwitchVotes { get; set; }
        public bool BooleanElection { get; set; }
        public bool PollElection { get; set; }
        public List<GameServerCivicsChoiceV1> Choices { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
