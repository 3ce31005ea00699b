namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Items;

    /// <summary>The contractor places the blocks on a property (or takes them away), on its surface or anywhere.</summary>
    public class ContractClauseBlocks : ContractClause
    {
        public Inventory Items { get; } = new DynamicInventory();
        public PickerProperty Property { get; } = new PickerProperty();
        public bool Surface { get; set; }
        /// <summary>Whether there must be more of the blocks than given, rather than fewer.</summary>
        public bool GreaterThan { get; set; }
    }
}
