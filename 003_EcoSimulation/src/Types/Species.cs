namespace Eco.Simulation.Types
{
    /// <summary>A kind of living thing in the world: a plant or an animal.</summary>
    public abstract class Species
    {
        public string Name { get; set; }

        public override string ToString() => this.Name ?? this.GetType().Name;
    }
}
