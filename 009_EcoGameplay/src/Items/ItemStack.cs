namespace Eco.Gameplay.Items
{
    /// <summary>One slot of an inventory: an item kind and how many of it.</summary>
    public class ItemStack
    {
        public ItemStack() { }

        public ItemStack(Item item, int quantity = 1)
        {
            this.Item     = item;
            this.Quantity = quantity;
        }

        public Item Item { get; set; }
        public int Quantity { get; set; }

        public bool Empty() => this.Item == null || this.Quantity <= 0;

        public override string ToString() => this.Empty() ? "empty" : $"{this.Quantity} {this.Item}";
    }
}
