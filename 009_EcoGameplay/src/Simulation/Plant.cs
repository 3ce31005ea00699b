namespace Eco.Simulation.Agents
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Plants;
    using Eco.Mods.TechTree;
    using Eco.Shared.Math;
    using Eco.Simulation.Types;

    /// <summary>One plant in the world, standing in its species' block. A tree (a plant in an interactable block) is felled by hits, leaving logs.</summary>
    public class Plant : IInteractableObject
    {
        public Plant(PlantSpecies species, Vector3i position)
        {
            this.Species  = species;
            this.Position = position;
        }

        public PlantSpecies Species { get; }
        public Vector3i Position { get; }
        /// <summary>How grown the plant is, from 0 (seed) to 1 (mature).</summary>
        public float GrowthPercent { get; set; }
        /// <summary>Whether someone takes care of the plant.</summary>
        public bool Tended { get; set; }
        public bool Dead { get; set; }
        /// <summary>What is left of the plant, from 1 (whole) to 0 (felled).</summary>
        public float Health { get; set; } = 1;
        public bool IsTree => typeof(InteractablePlantBlock).IsAssignableFrom(this.Species.BlockType);

        /// <summary>Kills the plant and takes its block out of the world.</summary>
        public void Kill()
        {
            this.Dead = true;
            if (World.World.GetBlock(this.Position).GetType() == this.Species.BlockType) World.World.DeleteBlock(this.Position);
        }

        /// <summary>A tree takes the damage; felled, it gives the hitter logs by its growth (up to 10) and is gone.</summary>
        public bool TryApplyDamage(InteractionContext context, float damage)
        {
            if (this.Dead || !this.IsTree) return false;
            this.Health -= damage;
            if (this.Health > 0) return false;
            this.Kill();
            var logs = System.Math.Max(1, (int)(this.GrowthPercent * 10));
            if (context?.Player != null && !context.Player.User.Inventory.TryAddItems(typeof(LogItem), logs)) context.Player.ErrorLoc($"No room for the {logs} logs of the {this.Species}.");
            return true;
        }

        public override string ToString() => $"{this.Species} at {this.Position}";
    }
}
