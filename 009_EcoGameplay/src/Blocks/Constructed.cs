namespace Eco.Gameplay.Blocks
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Shared.Math;
    using Eco.World;

    /// <summary>A block players build: a hammer strike takes it down, and its item goes to the striker's inventory.</summary>
    public abstract class Constructed : Block
    {
        /// <summary>Takes the block at the context's position down into the player's inventory; false when it does not fit or another block is there.</summary>
        public bool Deconstruct(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i pos) || World.GetBlock(pos).GetType() != this.GetType()) return false;
            var item = BlockItem.ForBlock(this.GetType());
            var inventory = context.Player.User.Inventory;
            if (item != null && !inventory.TryAddItem(item.Type) && !inventory.Carried.TryAddItem(item.Type))
            {
                context.Player.ErrorLoc($"Your inventory is full.");
                return false;
            }
            return World.DeleteBlock(pos);
        }
    }
}
