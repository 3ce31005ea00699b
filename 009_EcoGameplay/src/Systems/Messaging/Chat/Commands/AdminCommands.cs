namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;

    /// <summary>Commands for server admins.</summary>
    [ChatCommandHandler]
    public static class AdminCommands
    {
        [ChatCommand("Gives you items: /give item, count.", ChatAuthorizationLevel.Admin)]
        public static void Give(User user, string itemName, int count = 1)
        {
            var item = Item.Get(itemName);
            if (item == null) { user.ErrorLoc($"There is no item called '{itemName}'."); return; }
            if (user.Inventory.TryAddItems(item.Type, count)) user.MsgLoc($"Gave you {count} {item}.");
            else user.ErrorLoc($"{count} {item} do not fit in your inventory.");
        }
    }
}
