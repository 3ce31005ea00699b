namespace Eco.Twitch.Shared.Models.Messages
{
    /// <summary>Asks the backend to follow a Twitch channel for this server.</summary>
    public class SubscribeTwitchChannelPayload : ISignalRPayload
    {
        public string ChannelId { get; set; }
    }
}
