namespace Eco.Mods.TechTree
{
    using System;
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Dirt in hand; placed, it is a dirt block.</summary>
    [Serialized]
    public class DirtItem : BlockItem
    {
        public override Type BlockType => typeof(DirtBlock);
        public override int MaxStackSize => 20;
    }
}
