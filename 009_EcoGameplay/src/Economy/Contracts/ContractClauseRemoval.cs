namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor clears a property of what stands on it.</summary>
    public class ContractClauseRemoval : ContractClause
    {
        public PickerProperty Property { get; } = new PickerProperty();
    }
}
