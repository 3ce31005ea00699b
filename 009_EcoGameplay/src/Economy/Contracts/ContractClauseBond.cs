namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>The contractor lends the creator money, paid back with interest.</summary>
    public class ContractClauseBond : ContractClauseFinanceBase
    {
    }
}
