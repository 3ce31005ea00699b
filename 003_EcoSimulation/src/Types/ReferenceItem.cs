namespace Eco.Simulation.Types
{
    /// <summary>A setting that refers to one <typeparamref name="TBase"/> object of kind <typeparamref name="TItem"/>.</summary>
    public class ReferenceItem<TBase, TItem> where TItem : TBase
    {
        public TItem Value { get; set; }

        public override string ToString() => this.Value?.ToString() ?? string.Empty;
    }
}
