namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor builds a room of a volume and tier where picked.</summary>
    public class ContractClauseBuildRoom : ContractClause
    {
        public PickerObject Position { get; } = new PickerObject();
        public int Volume { get; set; }
        public int Tier { get; set; }
    }
}
