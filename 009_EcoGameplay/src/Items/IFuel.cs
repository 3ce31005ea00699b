namespace Eco.Gameplay.Items
{
    /// <summary>An item that burns as fuel.</summary>
    public interface IFuel
    {
        /// <summary>The energy one item gives, in joules.</summary>
        float Fuel { get; }
    }
}
