namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block is water.</summary>
    public class UnderWater : BlockAttribute
    {
    }
}
