namespace Eco.Gameplay.Economy.Contracts
{
    using System.Collections.Generic;
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Items;

    /// <summary>The contractor harvests the items on a property and puts them in a storage.</summary>
    public class ContractClauseHarvest : ContractClause
    {
        public PickerProperty Property { get; } = new PickerProperty();
        public List<ItemStack> Items { get; } = new List<ItemStack>();
        public PickerObject Container { get; } = new PickerObject();
    }
}
