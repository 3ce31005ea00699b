namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block was built by players, such as a wall or a floor.</summary>
    public class Constructed : BlockAttribute
    {
    }
}
