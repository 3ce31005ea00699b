namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block stands under water without being water; nothing walks through it.</summary>
    public class UnderWater : BlockAttribute
    {
    }
}
