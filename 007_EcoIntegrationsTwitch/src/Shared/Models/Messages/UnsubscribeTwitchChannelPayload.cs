namespace Eco.Twitch.Shared.Models.Messages
{
    /// <summary>Asks the backend to stop following a Twitch channel for this server.</summary>
    public class UnsubscribeTwitchChannelPayload : ISignalRPayload
    {
        public string ChannelId { get; set; }
    }
}
