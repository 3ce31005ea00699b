namespace Eco.Twitch.Shared
{
    using System;
    using System.Threading.Tasks;
    using Eco.Twitch.Shared.Models.Actions;

    /// <summary>What the Twitch backend calls on a game server.</summary>
    public interface IGameServerClientV1
    {
        /// <summary>A viewer or streamer asks for <paramref name="actionName"/> with its request as JSON; the answer goes back as "TwitchActionCallbackAsync" with <paramref name="requestId"/>.</summary>
        Task ReceiveTwitchActionAsync(TwitchActionContext context, Guid requestId, string actionName, string actionData);
    }
}
