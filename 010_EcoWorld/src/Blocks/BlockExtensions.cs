namespace Eco.World.Blocks
{
    /// <summary>Questions about a block.</summary>
    public static class BlockExtensions
    {
        /// <summary>Whether the block is water.</summary>
        public static bool IsWater(this Block block) => block is IWaterBlock;
    }
}
