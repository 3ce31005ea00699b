namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Blocks;
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A hammer: a left strike takes down the constructed block aimed at.</summary>
    [Serialized]
    public class HammerItem : ToolItem
    {
        public override ToolCategory ToolCategory => ToolCategory.Hammer;

        public override bool OnActLeft(InteractionContext context)
        {
            if (!(context.Block is Constructed constructed) || !this.UseDurability(0.5f)) return false;
            return constructed.Deconstruct(context);
        }
    }
}
