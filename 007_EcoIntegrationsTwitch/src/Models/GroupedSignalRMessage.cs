namespace Eco.Integrations.Twitch.Models
{
    /// <summary>
    /// Model to send a list of SignalR messages to the backend.
    /// </summary>
    internal class GroupedSignalRMessage
    {
        /// <summary>
        /// Lets several messages travel to the backend in one send instead of one call each.
        /// </summary>
        public SignalRMessage[] Messages { get; set; }
    }
}
