/*
 * Maps the block a player aims at to its plot and acts on that plot's deed. The right button only
 * reports the deed; the left one claims the plot through PropertyCommands.TryClaim.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Property;
    using Eco.Shared.Math;
    using Eco.Shared.Serialization;

    /// <summary>The property tool: the right button shows who owns the plot aimed at; the left button claims it with a claim stake from the inventory.</summary>
    [Serialized]
    public class PropertyToolItem : ToolItem
    {
        public override bool OnActRight(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i pos)) return false;
            // Only X and Z are used, so every block in one column maps to the same plot.
            var plot = pos.XZ.ToPlotPos();
            var deed = PropertyManager.GetDeed(plot);
            // A deed without an owner leaves the owner's name blank in the message.
            context.Player.MsgLoc($"{plot} is {(deed == null ? "unclaimed" : $"part of {deed.Name}, owned by {deed.Owner?.Name}")}.");
            return true;
        }

        public override bool OnActLeft(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i pos)) return false;
            var user = context.Player.User;
            var plot = pos.XZ.ToPlotPos();
            var deed = PropertyManager.GetDeed(plot);
            if (deed?.Owner == user) { user.MsgLoc($"You already own {plot}."); return false; }
            // The stake is only counted here and taken after the claim succeeds, so a refused
            // claim costs nothing.
            if (user.Inventory.TotalNumberOfItems(typeof(PropertyClaimItem)) == 0) { user.ErrorLoc($"You need a claim stake to claim {plot}."); return false; }
            if (!PropertyCommands.TryClaim(user, plot)) { user.ErrorLoc($"{plot} belongs to {deed?.Owner?.Name}."); return false; }
            user.Inventory.TryRemoveItems(typeof(PropertyClaimItem), 1);
            user.MsgLoc($"You claimed {plot}.");
            return true;
        }
    }
}
