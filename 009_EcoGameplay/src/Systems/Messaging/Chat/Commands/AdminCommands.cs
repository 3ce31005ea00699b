namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System.Linq;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;
    using Eco.Shared.Math;
    using Eco.World;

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

        [ChatCommand("Levels the ground around you: /level width, depth, block. The top layer under your feet becomes the block; what stands above is removed.", ChatAuthorizationLevel.Admin)]
        public static void Level(User user, int width, int depth, string blockName)
        {
            var blockType = BlockManager.FromTypeName(blockName) ?? BlockManager.FromTypeName(blockName + "Block");
            if (blockType == null || blockType.IsAbstract) { user.ErrorLoc($"There is no block called '{blockName}'."); return; }
            var feet = (Vector3i)user.Position;
            var groundY = feet.y - 1;
            for (var x = feet.x - width / 2; x < feet.x - width / 2 + width; x++)
                for (var z = feet.z - depth / 2; z < feet.z - depth / 2 + depth; z++)
                {
                    var column = new Vector2i(x, z);
                    for (var y = World.GetTopBlockY(column); y > groundY; y--) World.DeleteBlock(new Vector3i(x, y, z));
                    for (var y = System.Math.Max(0, World.GetTopBlockY(column) + 1); y <= groundY; y++) World.SetBlock(blockType, new Vector3i(x, y, z));
                    World.SetBlock(blockType, new Vector3i(x, groundY, z));
                }
            user.MsgLoc($"Levelled {width} x {depth} of {blockType.Name} at height {groundY}.");
        }
    }
}
