namespace Eco.Twitch.Shared.Models.Messages
{
    /// <summary>The argument of a message the game server sends to the Twitch backend.</summary>
    public interface ISignalRPayload
    {
    }
}
