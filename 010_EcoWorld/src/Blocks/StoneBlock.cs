namespace Eco.World.Blocks
{
    using Eco.Shared.Serialization;

    /// <summary>The ground the world generator lays down.</summary>
    [Serialized, Solid]
    public class StoneBlock : Block
    {
    }
}
