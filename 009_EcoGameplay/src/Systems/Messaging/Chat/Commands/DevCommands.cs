namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    /// <summary>The root commands that test and development sub-commands hang under.</summary>
    [ChatCommandHandler]
    public static class DevCommands
    {
        [ChatCommand("Commands that test parts of the game.", ChatAuthorizationLevel.DevOrAdmin)]
        public static void Test() { }

        [ChatCommand("Commands that run the game's test suites.", ChatAuthorizationLevel.DevEcoTeam)]
        public static void QA() { }

        [ChatCommand("Commands for developers.", ChatAuthorizationLevel.Admin)]
        public static void Dev() { }
    }
}
