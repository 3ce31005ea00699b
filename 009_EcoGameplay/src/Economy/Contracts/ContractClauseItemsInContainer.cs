namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Items;

    /// <summary>The contractor brings the items to a storage.</summary>
    public class ContractClauseItemsInContainer : ContractClause
    {
        public Inventory Items { get; } = new DynamicInventory();
        public PickerObject Container { get; } = new PickerObject();
    }
}
