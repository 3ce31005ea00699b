namespace Eco.Gameplay.Plants
{
    using System;
    using System.Runtime.CompilerServices;
    using Eco.Gameplay.Interactions;
    using Eco.Mods.TechTree;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;
    using Eco.World;

    /// <summary>
    /// Trees: the plants of a species whose block ("{Species}Block") is an <see cref="InteractablePlantBlock"/>. Hits take from a
    /// tree's health; felled, it is dead, its block is gone, and the feller gets logs by its growth.
    /// </summary>
    public static class Trees
    {
        static readonly ConditionalWeakTable<Plant, StrongBox<float>> health = new ConditionalWeakTable<Plant, StrongBox<float>>();

        /// <summary>The block the species' plants stand in; null when it has none.</summary>
        public static Type BlockTypeOf(PlantSpecies species) => BlockManager.FromTypeName(species.Name + "Block");

        public static bool IsTree(PlantSpecies species) => typeof(InteractablePlantBlock).IsAssignableFrom(BlockTypeOf(species));

        /// <summary>What is left of the tree, from 1 (whole) to 0 (felled).</summary>
        public static float Health(Plant tree) => health.GetValue(tree, _ => new StrongBox<float>(1)).Value;

        /// <summary>Kills the plant and takes its block, if it stands, out of the world.</summary>
        public static void Kill(Plant plant)
        {
            plant.Dead = true;
            var pos = (Eco.Shared.Math.Vector3i)plant.Position;
            if (World.GetBlock(pos).GetType() == BlockTypeOf(plant.Species)) World.DeleteBlock(pos);
        }

        /// <summary>The tree takes the damage; true when it was felled by it.</summary>
        public static bool TryApplyDamage(Plant tree, InteractionContext context, float damage)
        {
            if (tree.Dead || !IsTree(tree.Species)) return false;
            var left = health.GetValue(tree, _ => new StrongBox<float>(1));
            lock (left)
            {
                left.Value -= damage;
                if (left.Value > 0) return false;
            }
            Kill(tree);
            var logs = Math.Max(1, (int)(tree.GrowthPercent * 10));
            if (context?.Player != null && !context.Player.User.Inventory.TryAddItems(typeof(LogItem), logs)) context.Player.ErrorLoc($"No room for the {logs} logs of the {tree.Species}.");
            return true;
        }
    }
}
