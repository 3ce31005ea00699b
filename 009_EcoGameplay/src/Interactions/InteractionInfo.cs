namespace Eco.Gameplay.Interactions
{
    using System.Numerics;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Shared.Items;
    using Eco.Shared.Math;

    /// <summary>What a client reports of one act: how the player acted and what they aimed at.</summary>
    public class InteractionInfo
    {
        public InteractionMethod Method { get; set; }
        /// <summary>The block aimed at, when a block was.</summary>
        public Vector3i? BlockPosition { get; set; }
        /// <summary>The world object aimed at, when one was.</summary>
        public WorldObject TargetObject { get; set; }
        /// <summary>The point that was hit.</summary>
        public Vector3? Position { get; set; }
        public float Distance { get; set; }

        /// <summary>The act as the server handles it for <paramref name="player"/>: the item in hand and the block or object aimed at.</summary>
        public InteractionContext MakeContext(Player player)
        {
            var context = new InteractionContext
            {
                Player        = player,
                Method        = this.Method,
                SelectedStack = player.User.Inventory.Toolbar.SelectedStack,
                Distance      = this.Distance,
                Target        = this.TargetObject,
                HitPosition   = this.Position,
                BlockPosition = this.BlockPosition,
            };
            if (this.BlockPosition is Vector3i pos) context.Block = World.World.GetBlock(pos);
            return context;
        }
    }
}
