/*
 * Sends chat-category server notifications to one player: Error wraps the text with
 * TextLoc.ErrorLight and uses the Error style, while Info sends it unchanged with the Chat style.
 */
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Notifications;
using Eco.Shared.Localization;
using Eco.Shared.Services;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Helpers;

public static class TestMessages
{
    public static void Error(User user, LocString message)
    {
        Message(user, TextLoc.ErrorLight(message), NotificationStyle.Error);
    }

    public static void Info(User user, LocString message)
    {
        Message(user, message, NotificationStyle.Chat);
    }

    private static void Message(User user, LocString message, NotificationStyle chatCategory)
    {
        NotificationManager.ServerMessageToPlayer(message, user, NotificationCategory.Chat, chatCategory);
    }
}
