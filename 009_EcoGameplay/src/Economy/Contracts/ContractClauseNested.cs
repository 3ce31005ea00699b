/*
 * A clause whose Clauses list holds further clauses, which may be groups themselves.
 */
namespace Eco.Gameplay.Economy.Contracts
{
    using System.Collections.Generic;

    /// <summary>A group of clauses.</summary>
    public class ContractClauseNested : ContractClause
    {
        public List<ContractClause> Clauses { get; } = new List<ContractClause>();
    }
}
