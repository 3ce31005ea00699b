namespace Eco.Gameplay.Items
{
    using System.Linq;
    using Eco.Shared.Utils;

    /// <summary>Fills inventories for tests and admins.</summary>
    public static class InventoryUtils
    {
        /// <summary>
        /// Adds <paramref name="count"/> kinds of item picked at random, 1 to <paramref name="size"/> of each, counted in full stacks
        /// when <paramref name="justStacks"/>; a kind that does not fit is left out.
        /// </summary>
        public static void ApplyRandomInventory(this Inventory inventory, int count, bool justStacks = false, int size = 10)
        {
            foreach (var item in Item.AllItems.OrderBy(_ => RandomUtil.Range(0, int.MaxValue)).Take(count).ToList())
            {
                var amount = RandomUtil.Range(1, size + 1);
                inventory.TryAddItems(item.Type, justStacks ? amount * item.MaxStackSize : amount);
            }
        }
    }
}
