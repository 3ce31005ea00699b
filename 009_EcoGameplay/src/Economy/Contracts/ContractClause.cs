namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Players;

    /// <summary>One term of a contract; each kind is made through <see cref="EconomyManager.Contracts.CreateClause"/>.</summary>
    public abstract class ContractClause
    {
        /// <summary>The user the clause was made for.</summary>
        public User ContractorUser { get; set; }
    }
}
