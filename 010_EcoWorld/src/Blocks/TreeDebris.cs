namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block is debris left by a felled tree.</summary>
    public class TreeDebris : BlockAttribute
    {
    }
}
