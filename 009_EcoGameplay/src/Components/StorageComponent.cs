namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;

    /// <summary>The inventory of a world object that holds items, such as a chest.</summary>
    public class StorageComponent : WorldObjectComponent, IHasInventory
    {
        public Inventory Inventory { get; set; } = new Inventory(16);
    }
}
