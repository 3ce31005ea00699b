namespace Eco.Gameplay.Items
{
    using Eco.Gameplay.Interactions;
    using Eco.Shared.Math;
    using Eco.World;

    /// <summary>A block that a player picks up with the interact key: it leaves the world and its item goes to the player's inventory.</summary>
    public abstract class PickupableBlock : Block
    {
        public virtual bool OnActInteract(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i pos) || World.GetBlock(pos).GetType() != this.GetType()) return false;
            var item = BlockItem.ForBlock(this.GetType());
            if (item == null)
            {
                context.Player.ErrorLoc($"{this.GetType().Name} has no item to pick it up as.");
                return false;
            }
            var inventory = context.Player.User.Inventory;
            if (!inventory.TryAddItem(item.Type) && !inventory.Carried.TryAddItem(item.Type))
            {
                context.Player.ErrorLoc($"Your inventory is full.");
                return false;
            }
            return World.DeleteBlock(pos);
        }
    }
}
