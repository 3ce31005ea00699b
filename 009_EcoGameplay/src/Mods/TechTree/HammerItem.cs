/*
 * A left strike removes the constructed block aimed at, wearing the hammer and putting the block's
 * item in the striker's inventory or carried slot.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Shared.Math;
    using Eco.Shared.Serialization;
    using Eco.World.Blocks;

    /// <summary>A hammer: a left strike takes down the constructed block aimed at, and its item goes to the striker's inventory.</summary>
    [Serialized]
    public class HammerItem : ToolItem
    {
        public override ToolCategory ToolCategory => ToolCategory.Hammer;

        public override bool OnActLeft(InteractionContext context)
        {
            // Wear is taken last, only when the target is a constructed block at a position, and
            // before the room check, so a full inventory still costs 0.5.
            if (!(context.BlockPosition is Vector3i pos) || context.Block == null || !context.Block.Is<Constructed>() || !this.UseDurability(0.5f)) return false;
            var item = BlockItem.ForBlock(context.Block.GetType());
            var inventory = context.Player.User.Inventory;
            // A block without an item is removed without giving anything.
            if (item != null && !inventory.TryAddItem(item.Type) && !inventory.Carried.TryAddItem(item.Type))
            {
                context.Player.ErrorLoc($"Your inventory is full.");
                return false;
            }
            return World.World.DeleteBlock(pos);
        }
    }
}
