/*
 * Admin-only chat commands, grouped under a parent Twitch command, that forward each request to
 * the TwitchPlugin.Obj singleton. Subscribe and Unsubscribe report success or failure back to the
 * calling client.
 */
using System;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Core.Utils;
using Eco.Shared.Localization;
using Eco.Shared.Services;
using Eco.Shared.Utils;

namespace Eco.Integrations.Twitch
{
    /// <summary>Provides static methods for Eco commands.</summary>
    [ChatCommandHandler]
    public static class TwitchCommands
    {
        /// <summary>
        /// The empty Twitch method is the parent that each ChatSubCommand attaches to by the name
        /// "Twitch"; its body does nothing.
        /// </summary>
        [ChatCommand("List of some helpful Twitch debug commands", ChatAuthorizationLevel.Admin)]
        public static void Twitch() { }

        [ChatSubCommand("Twitch", "Forces a Twitch channel subscription with the EBS server", ChatAuthorizationLevel.Admin)]
        public static void Subscribe(IChatClient client, String channelId)
        {
            // Reading .Result blocks the command until the async subscription finishes, so the
            // reply reflects the final outcome.
            if (TwitchPlugin.Obj.SubscribeTwitchChannelAsync(channelId).Result)
                client.MsgLoc($"Subscribed to channel: {channelId}.");
            else
                client.ErrorLoc($"Failed to subscribe to channel: {channelId}.");
        }

        [ChatSubCommand("Twitch", "Forces the removal of a Twitch channel subscription with the EBS server", ChatAuthorizationLevel.Admin)]
        public static void Unsubscribe(IChatClient client, String channelId)
        {
            // Unlike subscribing, this call returns its bool directly with no task to wait on.
            if (TwitchPlugin.Obj.UnsubscribeFromTwitchChannel(channelId))
                client.MsgLoc($"Unsubscribed from channel: {channelId}.");
            else
                client.ErrorLoc($"Failed to unsubscribe from channel: {channelId}.");
        }

        [ChatSubCommand("Twitch", "Forces all datasets to refresh on the EBS server", ChatAuthorizationLevel.Admin)]
        public static void ResendDatasets(IChatClient client)
        {
            // No message is sent to the client, so the caller gets no confirmation either way.
            TwitchPlugin.Obj.ResendAllDatasets();
        }
    }
}
