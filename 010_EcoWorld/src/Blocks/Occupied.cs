namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block fills its space, so nothing can stand in it even though it may not be solid ground.</summary>
    public class Occupied : BlockAttribute
    {
    }
}
