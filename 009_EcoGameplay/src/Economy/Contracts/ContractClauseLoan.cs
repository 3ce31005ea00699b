namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>The creator lends the contractor money, paid back with interest.</summary>
    public class ContractClauseLoan : ContractClauseFinanceBase
    {
    }
}
