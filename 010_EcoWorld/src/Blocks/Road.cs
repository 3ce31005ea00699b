namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block is road, cheaper to travel over.</summary>
    public class Road : BlockAttribute
    {
    }
}
