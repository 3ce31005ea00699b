namespace Eco.WebServer.DataTransferObjects
{
    /// <summary>A number of items of one kind, as the web API sends and receives them.</summary>
    public class ItemStack
    {
        public ItemStack() { }

        public ItemStack(Item item, int quantity)
        {
            this.Item     = item;
            this.Quantity = quantity;
        }

        public Item Item { get; set; }
        public int Quantity { get; set; }
    }
}
