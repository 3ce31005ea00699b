namespace Eco.World.Blocks
{
    using Eco.Shared.Serialization;

    /// <summary>Water, filling the world up to its water level.</summary>
    [Serialized, UnderWater]
    public class WaterBlock : Block, IWaterBlock
    {
    }
}
