namespace Eco.Gameplay.Economy.Contracts
{
    using System.Collections.Generic;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;

    /// <summary>The part of a contract board object that holds the contracts posted on it.</summary>
    public class ContractBoardComponent : WorldObjectComponent
    {
        readonly List<Contract> contracts = new List<Contract>();

        /// <summary>The contracts posted here.</summary>
        public IReadOnlyList<Contract> Contracts => this.contracts;

        /// <summary>Posts a new contract named <paramref name="name"/> by <paramref name="creator"/> on this board.</summary>
        public Contract DebugAddContract(User creator, string name)
        {
            var contract = new Contract { Name = name, Creator = creator, Board = this };
            lock (this.contracts) this.contracts.Add(contract);
            return contract;
        }
    }
}
