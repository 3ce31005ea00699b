using Microsoft.AspNetCore.SignalR.Client;
using System;

namespace Eco.Integrations.Twitch
{
    /// <summary>
    /// Class defining how retries for Signal R are handled.
    /// Tries to reconnect in 30 seconds interval.
    /// </summary>
    internal sealed class TwitchRetryPolicy : IRetryPolicy
    {
        /// <summary>
        /// Fixed delay with no backoff; every attempt waits the same 30 seconds.
        /// </summary>
        internal const int RetryInSeconds = 30;

        /// <summary>
        /// Never returns null, so the client keeps retrying indefinitely instead of giving up.
        /// </summary>
        public TimeSpan? NextRetryDelay(RetryContext retryContext) => TimeSpan.FromSeconds(RetryInSeconds);
    }
}
