namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor moves what a storage holds to another.</summary>
    public class ContractClauseTransport : ContractClause
    {
        public PickerObject MoveSource { get; } = new PickerObject();
        public PickerObject MoveDestination { get; } = new PickerObject();
    }
}
