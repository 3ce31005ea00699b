namespace Eco.Gameplay.Objects
{
    using Eco.Shared.Serialization;
    using Eco.World;
    using Eco.World.Blocks;

    /// <summary>A block that a world object fills, so nothing else is placed in its space.</summary>
    [Serialized, Occupied]
    public class WorldObjectBlock : Block
    {
    }
}
