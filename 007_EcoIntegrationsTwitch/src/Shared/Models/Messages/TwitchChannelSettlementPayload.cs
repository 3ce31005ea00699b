namespace Eco.Twitch.Shared.Models.Messages
{
    using System.Collections.Generic;

    /// <summary>The settlements a streamer belongs to, for the channel's event feed.</summary>
    public class TwitchChannelSettlementPayload : ISignalRPayload
    {
        public string ChannelId { get; set; }
        public List<int> SettlementIds { get; set; } = new List<int>();
    }
}
