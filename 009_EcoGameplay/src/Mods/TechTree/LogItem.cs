namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;

    /// <summary>A log, cut from a felled tree.</summary>
    public class LogItem : Item
    {
        public override int MaxStackSize => 20;
    }
}
