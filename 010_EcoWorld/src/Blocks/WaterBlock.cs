namespace Eco.World.Blocks
{
    using Eco.Shared.Serialization;

    /// <summary>Water, filling the world up to its water level.</summary>
    [Serialized]
    public class WaterBlock : Block, IWaterBlock
    {
    }
}
