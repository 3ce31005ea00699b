namespace Eco.Gameplay.Items
{
    using Newtonsoft.Json;

    /// <summary>An item used on what the player aims at; each use wears it down.</summary>
    public abstract class ToolItem : Item
    {
        public override bool IsTool => true;
        public override int MaxStackSize => 1;

        /// <summary>What is left of the tool, from 100 (new) to 0 (broken).</summary>
        public float Durability { get; set; } = 100;

        /// <summary>The kind of tool.</summary>
        [JsonIgnore] public virtual ToolCategory ToolCategory => ToolCategory.None;

        /// <summary>Wears the tool down by <paramref name="amount"/>; false when it is broken.</summary>
        public bool UseDurability(float amount)
        {
            if (this.Durability <= 0) return false;
            this.Durability = System.Math.Max(0, this.Durability - amount);
            return true;
        }
    }
}
