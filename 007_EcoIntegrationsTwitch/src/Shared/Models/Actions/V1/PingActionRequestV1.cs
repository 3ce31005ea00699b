namespace Eco.Twitch.Shared.Models.Actions.V1
{
    /// <summary>Asks the game server to answer with the message.</summary>
    public class PingActionRequestV1
    {
        public string Message { get; set; }
    }
}
