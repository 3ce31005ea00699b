namespace Eco.Gameplay.Items
{
    /// <summary>An inventory without a size limit: it adds stacks as items come in.</summary>
    public class DynamicInventory : Inventory
    {
        protected override bool MakeRoom(Item item, int missing)
        {
            for (var i = 0; i < (missing + item.MaxStackSize - 1) / item.MaxStackSize; i++) this.stacks.Add(new ItemStack());
            return true;
        }
    }
}
