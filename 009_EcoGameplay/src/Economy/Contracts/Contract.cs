namespace Eco.Gameplay.Economy.Contracts
{
    using System.Collections.Generic;
    using System.Threading;
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;

    /// <summary>A contract a user posts on a contract board for others to take on: its clauses are its terms.</summary>
    public class Contract
    {
        static int lastId;

        /// <summary>A number unique among this run's contracts.</summary>
        public int Id { get; } = Interlocked.Increment(ref lastId);

        /// <summary>The name shown on the board.</summary>
        public string Name { get; set; }

        /// <summary>The user who posted it and pays for it.</summary>
        public User Creator { get; set; }

        /// <summary>The board it is posted on; null until posted.</summary>
        public ContractBoardComponent Board { get; internal set; }

        /// <summary>The object the contract was drafted at.</summary>
        public WorldObject Origin { get; private set; }

        public List<ContractClause> Clauses { get; } = new List<ContractClause>();

        public ProposableState State { get; private set; } = ProposableState.Draft;

        /// <summary>Whether a user who accepts the contract takes it on without the creator's say.</summary>
        public bool AutoAccept { get; private set; } = true;

        /// <summary>Makes the contract an empty draft by <paramref name="creator"/>, drafted at <paramref name="origin"/>.</summary>
        public void SetupEmpty(User creator, WorldObject origin)
        {
            this.Creator = creator;
            this.Origin = origin;
            this.Clauses.Clear();
            this.State = ProposableState.Draft;
        }

        /// <summary>Moves the contract to the state; unless forced, only a valid draft is proposed. False when refused.</summary>
        public bool SetProposedState(ProposableState state, bool forceChange = false)
        {
            if (!forceChange && (this.State != ProposableState.Draft || !this.Valid())) return false;
            this.State = state;
            return true;
        }

        public void SetAutoAccept(bool autoAccept) => this.AutoAccept = autoAccept;

        /// <summary>Whether the contract can be offered: it has a creator, is posted, and has terms.</summary>
        public bool Valid() => this.Creator != null && this.Board != null && this.Clauses.Count > 0;
    }
}
