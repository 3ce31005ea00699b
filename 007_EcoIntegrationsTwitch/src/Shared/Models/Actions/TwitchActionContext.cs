namespace Eco.Twitch.Shared.Models.Actions
{
    /// <summary>Where an action comes from: the streamer's channel and the viewer who asked.</summary>
    public class TwitchActionContext
    {
        public string OriginChannelId { get; set; }
        public string InvokerId { get; set; }
    }
}
