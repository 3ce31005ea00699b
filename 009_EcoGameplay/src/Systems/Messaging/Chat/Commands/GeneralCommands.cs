namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System;
    using System.Linq;
    using Eco.Gameplay.Players;
    using Eco.Shared.IoC;

    /// <summary>Commands every user may run.</summary>
    [ChatCommandHandler]
    public static class GeneralCommands
    {
        [ChatCommand("Lists the commands you may run.")]
        public static void Help(User user) =>
            user.MsgLocStr(string.Join(Environment.NewLine, ServiceHolder<IChatManager>.Obj.GetAllCommands()
                .Where(c => c.ParentName == null && user.IsAuthorized(c.Level)).OrderBy(c => c.Name).Select(c => $"{c.Usage} - {c.HelpText}")));

        [ChatCommand("Lists the items you hold.")]
        public static void Inventory(User user) =>
            user.MsgLocStr(user.Inventory.IsEmpty ? "Your inventory is empty." : string.Join(", ", user.Inventory.NonEmptyStacks));
    }
}
