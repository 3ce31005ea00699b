namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>The creator pays the contractor, part of it as a deposit up front.</summary>
    public class ContractClausePayment : ContractClause
    {
        public Currency Currency { get; set; } = CurrencyManager.DefaultCurrency;
        public float Payment { get; set; }
        public float Deposit { get; set; }
    }
}
