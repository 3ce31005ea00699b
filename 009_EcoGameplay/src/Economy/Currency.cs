namespace Eco.Gameplay.Economy
{
    using System.Collections.Concurrent;
    using Eco.Gameplay.Players;

    /// <summary>A money of the world, and what each user holds of it.</summary>
    public class Currency
    {
        readonly ConcurrentDictionary<User, float> holdings = new ConcurrentDictionary<User, float>();

        public Currency(string name) { this.Name = name; }

        public string Name { get; }

        /// <summary>What the user holds of this money.</summary>
        public float GetBalance(User user) => this.holdings.TryGetValue(user, out var amount) ? amount : 0;

        /// <summary>Adds the amount to what the user holds.</summary>
        public void AddMoney(User user, float amount) => this.holdings.AddOrUpdate(user, amount, (_, held) => held + amount);

        public override string ToString() => this.Name;
    }
}
