namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>A term in the creator's own words.</summary>
    public class ContractClauseCustom : ContractClause
    {
        public string Description { get; set; }
    }
}
