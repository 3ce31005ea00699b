namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor mows the grass of a property.</summary>
    public class ContractClauseMowLawn : ContractClause
    {
        public PickerProperty Property { get; } = new PickerProperty();
    }
}
