namespace Eco.Gameplay.Systems.Chat
{
    using System;
    using Eco.Shared.Localization;
    using Eco.Shared.Services;

    public static class ChatClientExtensions
    {
        /// <summary>Sends a localized message.</summary>
        public static void MsgLoc(this IChatClient client, FormattableString message) => client.Msg(Localizer.Do(message));

        /// <summary>Sends a localized error message.</summary>
        public static void ErrorLoc(this IChatClient client, FormattableString message) => client.Msg(Localizer.Do(message), NotificationStyle.Error);
    }
}
