namespace Eco.Gameplay.Interactions
{
    using System.Numerics;
    using Eco.Gameplay.Players;
    using Eco.Shared.Items;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;

    /// <summary>What a client reports of one act: how the player acted and what they aimed at.</summary>
    public class InteractionInfo
    {
        public InteractionMethod Method { get; set; }
        /// <summary>The block aimed at, when a block was.</summary>
        public Vector3i? BlockPosition { get; set; }
        /// <summary>The object aimed at (a world object, a plant), when one was.</summary>
        public INetObject TargetObject { get; set; }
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
            // Without a reported target, the player aims at the first block ahead of them, as they face.
            if (context.BlockPosition == null && context.Target == null) context.BlockPosition = AimedBlock(player);
            if (context.BlockPosition is Vector3i pos) context.Block = World.World.GetBlock(pos);
            return context;
        }

        /// <summary>How far a player reaches, in blocks.</summary>
        public const float Reach = 3;

        /// <summary>The first block that is not empty within reach along the player's facing, from the middle of the block they stand in.</summary>
        static Vector3i? AimedBlock(Player player)
        {
            var q = player.Rotation;
            var forward = new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
            var start = (Vector3)(Vector3i)player.User.Position + new Vector3(0.5f);
            for (var step = 0.1f; step <= Reach; step += 0.1f)
            {
                var pos = (Vector3i)(start + forward * step);
                if (!(World.World.GetBlock(pos) is Eco.World.Blocks.EmptyBlock)) return pos;
            }
            return null;
        }
    }
}
