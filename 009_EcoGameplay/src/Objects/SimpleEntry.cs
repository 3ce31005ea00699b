namespace Eco.Gameplay.Objects
{
    using Eco.Core.Systems;
    using Eco.Gameplay.Players;

    /// <summary>A named thing of the world that a user made (a settlement, a law, an election…), known by its id.</summary>
    public abstract class SimpleEntry : IHasID
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public User Creator { get; set; }

        /// <summary>Called once the entry is registered, and after loading.</summary>
        public virtual void Initialize() { }

        public override string ToString() => this.Name;
    }
}
