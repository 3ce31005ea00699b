/*
 * Holds the Twitch integration settings as one shared singleton instance, and gives each property
 * a localized description and a default that turns the integration on and joining off.
 */
using Eco.Gameplay.Players;
using Eco.Shared.Localization;
using Eco.Shared.Utils;

namespace Eco.Integrations.Twitch
{
    internal class TwitchPluginConfig : Singleton<TwitchPluginConfig>
    {
        [LocDescription("When enabled users who have their Twitch account link and twitch support enabled in their settings will be able to show information about this server on their Twitch channel and allow chat interaction if configured.")]
        public bool TwitchIntegrationEnabled { get; set; } = true;

        /// <summary>
        /// Defaults to a loopback address, so a backend on another host needs this changed.
        /// </summary>
        [LocDescription("Address of the Twitch extension backend: its SignalR hub and its live check.")]
        public string BackendUrl { get; set; } = "http://127.0.0.1:5280";

        [LocDescription("Enables the QuickJoin link on the Twitch extension for channel viewers.")]
        public bool TwitchJoinEnabled { get; set; } = false;

        /// <summary>
        /// Defaults to off, and its description makes it depend on TwitchJoinEnabled being on.
        /// </summary>
        [LocDescription("Only allows Twitch subscribers to join via the Twitch extension. Only works if TwitchJoinEnabled is enabled")]
        public bool SubscriberOnlyServer { get; set; } = false;

        /// <summary>
        /// Starts empty, which by its description opens chat interaction to every user.
        /// </summary>
        [LocDescription("List containing the EVVIRIO ids of all users who can use the chat interaction features of the Eco Community extension. If this list is empty anyone can use these features.")]
        public UserIDList AllowList { get; set; } = new();
    }
}
