namespace Eco.Gameplay.Plants
{
    using Eco.Shared.Serialization;
    using Eco.World;
    using Eco.World.Blocks;

    /// <summary>The block a plant stands in; the plant simulation places it when a plant of its species grows there.</summary>
    [Serialized, Occupied]
    public class PlantBlock : Block
    {
    }
}
