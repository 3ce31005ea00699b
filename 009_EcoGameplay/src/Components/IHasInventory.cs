namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Items;

    /// <summary>A component that holds items.</summary>
    public interface IHasInventory
    {
        Inventory Inventory { get; }
    }
}
