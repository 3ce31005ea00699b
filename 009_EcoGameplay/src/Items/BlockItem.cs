namespace Eco.Gameplay.Items
{
    using System;
    using System.Linq;
    using Eco.Gameplay.Interactions;
    using Eco.Shared.Math;
    using Eco.World.Blocks;
    using Newtonsoft.Json;

    /// <summary>An item that is a block in hand: placed with the right button on the face above the block aimed at, it leaves the hand.</summary>
    public abstract class BlockItem : Item
    {
        /// <summary>The block the item places.</summary>
        [JsonIgnore] public abstract Type BlockType { get; }

        /// <summary>The item kind that places blocks of <paramref name="blockType"/>; null when none does.</summary>
        public static BlockItem ForBlock(Type blockType) => AllItems.OfType<BlockItem>().FirstOrDefault(item => item.BlockType == blockType);

        public override bool OnActRight(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i target)) return false;
            var pos = target + Vector3i.Up;
            if (!(World.World.GetBlock(pos) is EmptyBlock) || !context.Player.User.Inventory.TryRemoveItems(this.Type, 1)) return false;
            return World.World.SetBlock(this.BlockType, pos);
        }
    }
}
