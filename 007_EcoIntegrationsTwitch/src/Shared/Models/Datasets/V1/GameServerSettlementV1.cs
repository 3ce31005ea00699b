namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    using System.Collections.Generic;

    /// <summary>A settlement with its running elections.</summary>
    public class GameServerSettlementV1 : TwitchDataset
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The founder's user id; 0 when unknown.</summary>
        public int Creator { get; set; }
        public int Population { get; set; }
        public List<GameServerCivicsItemV1> Elections { get; set; } = new List<GameServerCivicsItemV1>();
    }
}
