namespace Eco.Twitch.Shared.Models.Actions
{
    using System;
    using Eco.Twitch.Shared.Models.Messages;

    /// <summary>The game server's answer to an action: success with a JSON payload, or an error message.</summary>
    public class TwitchActionResponse : ISignalRPayload
    {
        public Guid RequestId { get; set; }
        public bool Success { get; set; } = true;
        public string ErrorMessage { get; set; }
        public string ResponsePayload { get; set; }

        public static TwitchActionResponse Error(Guid requestId, string message) => new TwitchActionResponse { RequestId = requestId, Success = false, ErrorMessage = message };

        public static TwitchActionResponse FromException(Guid requestId, Exception exception) => Error(requestId, (exception.InnerException ?? exception).Message);
    }
}
