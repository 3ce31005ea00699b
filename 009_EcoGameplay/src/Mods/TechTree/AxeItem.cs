namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Plants;
    using System.Numerics;
    using Eco.Shared.Math;
    using Eco.Simulation;
    using Eco.Simulation.Agents;
    using Eco.Shared.Serialization;

    /// <summary>An axe: each swing at a tree (the one aimed at or hit) takes a fifth of it, and calories and wear from the swinger.</summary>
    [Serialized]
    public class AxeItem : ToolItem
    {
        public override ToolCategory ToolCategory => ToolCategory.Axe;

        /// <summary>How much of a tree one swing takes.</summary>
        public virtual float Damage => 0.2f;
        /// <summary>The calories one swing costs.</summary>
        public virtual float Calories => 20;

        static Plant TreeAt(Vector3i? pos) => pos is Vector3i p ? EcoSim.PlantSim.GetPlant(p) : null;

        public override bool OnActLeft(InteractionContext context)
        {
            var tree = context.Target as Plant ?? TreeAt(context.BlockPosition) ?? (context.HitPosition is Vector3 hit ? TreeAt((Vector3i)hit + Vector3i.Down) : null);
            if (tree == null) return false;
            if (!context.Player.User.Stomach.TryBurnCalories(this.Calories)) { context.Player.ErrorLoc($"You are too hungry to swing the {this.Type.Name}."); return false; }
            if (!this.UseDurability(0.2f)) { context.Player.ErrorLoc($"The {this.Type.Name} is broken."); return false; }
            Trees.TryApplyDamage(tree, context, this.Damage);
            return true;
        }
    }
}
