namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Blocks;
    using Eco.Shared.Serialization;
    using Eco.World.Blocks;

    /// <summary>A wall block of hewn logs.</summary>
    [Serialized, Solid]
    public class HewnLogBlock : Constructed
    {
    }
}
