namespace Eco.World.Blocks
{
    using Eco.Shared.Serialization;

    /// <summary>Air: the block at every position where nothing is.</summary>
    [Serialized]
    public class EmptyBlock : Block
    {
        public static EmptyBlock Instance { get; } = new EmptyBlock();
    }
}
