namespace Eco.World.Blocks
{
    /// <summary>Block trait: the block pollutes the ground around it, by <see cref="Amount"/> per block.</summary>
    public class PolluteGround : BlockAttribute
    {
        public float Amount { get; }

        public PolluteGround(float amount) { this.Amount = amount; }
    }
}
