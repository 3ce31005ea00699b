namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;

    /// <summary>The fuel slot of a world object that burns fuel: it takes only fuel items.</summary>
    public class FuelSupplyComponent : WorldObjectComponent, IHasInventory
    {
        public Inventory Inventory { get; } = new Inventory(4) { Restriction = type => typeof(IFuel).IsAssignableFrom(type) };
    }
}
