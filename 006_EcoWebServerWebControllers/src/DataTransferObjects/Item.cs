namespace Eco.WebServer.DataTransferObjects
{
    /// <summary>An item kind as the web API sends and receives it: by type name.</summary>
    public class Item
    {
        public Item() { }

        public Item(Eco.Gameplay.Items.Item item) { this.TypeName = item.Type.Name; }

        public string TypeName { get; set; }
    }
}
