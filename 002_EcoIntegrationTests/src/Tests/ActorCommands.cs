/*
 * Declares an empty, DevTier-only Actor chat command that groups actor commands.
 */
using Eco.Gameplay.Systems.Messaging.Chat.Commands;

namespace Eco.IntegrationTests.Tests;

public static class ActorCommands
{
    [ChatCommand("Shows actors related commands", ChatAuthorizationLevel.DevTier)]
    public static void Actor() { }
}
