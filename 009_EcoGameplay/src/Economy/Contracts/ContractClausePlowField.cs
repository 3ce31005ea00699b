namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor plows a field of a size on a property.</summary>
    public class ContractClausePlowField : ContractClause
    {
        public PickerProperty Property { get; } = new PickerProperty();
        public int FieldSize { get; set; }
    }
}
