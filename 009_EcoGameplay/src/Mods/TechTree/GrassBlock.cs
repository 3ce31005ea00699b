namespace Eco.Mods.TechTree
{
    using Eco.Shared.Serialization;
    using Eco.World;
    using Eco.World.Blocks;

    /// <summary>Grass-covered ground.</summary>
    [Serialized, Solid]
    public class GrassBlock : Block
    {
    }
}
