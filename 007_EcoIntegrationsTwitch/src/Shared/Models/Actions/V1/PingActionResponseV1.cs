namespace Eco.Twitch.Shared.Models.Actions.V1
{
    /// <summary>The message of a ping, sent back.</summary>
    public class PingActionResponseV1
    {
        public string Message { get; set; }
    }
}
