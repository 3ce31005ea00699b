namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block can be stood on and cannot be walked through.</summary>
    public class Solid : BlockAttribute
    {
    }
}
