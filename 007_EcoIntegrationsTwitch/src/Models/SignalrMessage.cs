/*
 * Pairs a message-type string with a payload, defaulting the type to empty.
 */
using Eco.Twitch.Shared.Models.Messages;

namespace Eco.Integrations.Twitch.Models
{
    internal class SignalRMessage
    {
        public string MessageType { get; set; } = string.Empty;
        public ISignalRPayload Payload { get; set; }
    }
}
