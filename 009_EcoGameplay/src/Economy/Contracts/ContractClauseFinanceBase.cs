namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>A clause that lends money: in a currency, at an interest.</summary>
    public abstract class ContractClauseFinanceBase : ContractClause
    {
        public Currency Currency { get; set; } = CurrencyManager.DefaultCurrency;
        public float InterestPercent { get; set; }
    }
}
