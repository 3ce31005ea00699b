namespace Eco.Gameplay.Economy.Contracts
{
    using System.Threading;
    using Eco.Gameplay.Players;

    /// <summary>A contract a user posts on a contract board for others to take on.</summary>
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
    }
}
