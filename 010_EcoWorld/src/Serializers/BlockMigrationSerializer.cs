namespace Eco.World.Serializers
{
    using Eco.World.Blocks;

    /// <summary>Reads a block saved by an older version: a block type that no longer exists becomes empty.</summary>
    public class BlockMigrationSerializer<T> where T : Block
    {
        public static Block Deserialize(string typeName)
        {
            try { return BlockSerializer<T>.Deserialize(typeName); }
            catch (System.TypeLoadException) { return EmptyBlock.Instance; }
        }
    }
}
