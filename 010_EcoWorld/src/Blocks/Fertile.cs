namespace Eco.World.Blocks
{
    /// <summary>Block trait: plants can grow in the block.</summary>
    public class Fertile : BlockAttribute
    {
    }
}
