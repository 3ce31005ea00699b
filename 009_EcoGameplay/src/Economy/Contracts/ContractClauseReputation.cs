namespace Eco.Gameplay.Economy.Contracts
{
    /// <summary>The contractor must have at least a reputation, with the creator or with everyone.</summary>
    public class ContractClauseReputation : ContractClause
    {
        public int MinRep { get; set; }
        /// <summary>Whether the reputation counts with everyone rather than with the creator.</summary>
        public bool Global { get; set; }
    }
}
