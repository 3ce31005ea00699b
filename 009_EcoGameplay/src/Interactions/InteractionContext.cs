namespace Eco.Gameplay.Interactions
{
    using System.Numerics;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;
    using Eco.Shared.Items;
    using Eco.Shared.Math;
    using Eco.World;

    /// <summary>One act of a player as items, blocks and world objects receive it.</summary>
    public class InteractionContext
    {
        public Player Player { get; set; }
        public InteractionMethod Method { get; set; }
        /// <summary>The stack in the player's hand.</summary>
        public ItemStack SelectedStack { get; set; }
        public float Distance { get; set; }
        /// <summary>The object aimed at, if any.</summary>
        public object Target { get; set; }
        public Vector3? HitPosition { get; set; }
        /// <summary>The block aimed at and where it is, if a block was.</summary>
        public Block Block { get; set; }
        public Vector3i? BlockPosition { get; set; }
    }
}
