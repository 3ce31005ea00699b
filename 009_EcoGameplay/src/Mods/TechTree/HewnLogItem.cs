namespace Eco.Mods.TechTree
{
    using System;
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Hewn logs in hand; placed, they are a hewn log wall block.</summary>
    [Serialized]
    public class HewnLogItem : BlockItem
    {
        public override Type BlockType => typeof(HewnLogBlock);
        public override int MaxStackSize => 20;
    }
}
