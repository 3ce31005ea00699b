namespace Eco.Simulation.WorldLayers
{
    /// <summary>A rule by which world layers act on each other each tick.</summary>
    public interface IWorldLayerInteraction
    {
    }
}
