namespace Eco.Gameplay.Economy.Reputation.Internal
{
    /// <summary>A title a player earns from a reputation of at least <see cref="MinReputation"/>, set in the server's settings.</summary>
    public class ReputationTitle
    {
        public string Name          { get; set; }
        public float  MinReputation { get; set; }

        public override string ToString() => this.Name ?? string.Empty;
    }
}
