namespace Eco.Mods.TechTree
{
    using Eco.Shared.Serialization;
    using Eco.World;
    using Eco.World.Blocks;

    /// <summary>A wall block of hewn logs.</summary>
    [Serialized, Solid, Constructed]
    public class HewnLogBlock : Block
    {
    }
}
