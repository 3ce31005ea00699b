namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>An axe: each swing at a tree takes a fifth of it, and calories and wear from the swinger.</summary>
    [Serialized]
    public class AxeItem : ToolItem
    {
        public override ToolCategory ToolCategory => ToolCategory.Axe;

        /// <summary>How much of a tree one swing takes.</summary>
        public virtual float Damage => 0.2f;
        /// <summary>The calories one swing costs.</summary>
        public virtual float Calories => 20;

        public override bool OnActLeft(InteractionContext context)
        {
            if (!(context.Target is IInteractableObject target)) return false;
            if (!context.Player.User.Stomach.TryBurnCalories(this.Calories)) { context.Player.ErrorLoc($"You are too hungry to swing the {this.Type.Name}."); return false; }
            if (!this.UseDurability(0.2f)) { context.Player.ErrorLoc($"The {this.Type.Name} is broken."); return false; }
            target.TryApplyDamage(context, this.Damage);
            return true;
        }
    }
}
