namespace Eco.Core.World
{
    /// <summary>Someone who sees part of the world, such as a player.</summary>
    public interface IWorldObserver
    {
    }
}
