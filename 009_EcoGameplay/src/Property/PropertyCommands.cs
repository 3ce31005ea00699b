namespace Eco.Gameplay.Property
{
    using System.Linq;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;

    /// <summary>Commands about the plots a user owns.</summary>
    [ChatCommandHandler]
    public static class PropertyCommands
    {
        [ChatCommand("Lists the plots you own.")]
        public static void Plots(User user)
        {
            var plots = PropertyManager.PlotsOf(user).ToList();
            user.MsgLocStr(plots.Count == 0 ? "You own no plots." : $"You own {plots.Count} plots: {string.Join("; ", plots)}");
        }

        [ChatCommand("Gives up every plot you own.")]
        public static void Unclaim(User user) => user.MsgLoc($"Unclaimed {PropertyManager.UnclaimAll(user)} plots.");
    }
}
