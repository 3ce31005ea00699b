namespace Eco.World.Blocks
{
    /// <summary>A block of water, which creatures swim in.</summary>
    public interface IWaterBlock
    {
    }
}
