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
            var plot = PropertyManager.PlotAt(pos);
            var owner = PropertyManager.GetOwner(plot);
            context.Player.MsgLoc($"Plot {plot} is {(owner == null ? "unclaimed" : "owned by " + owner.Name)}.");
            return true;
        }

        public override bool OnActLeft(InteractionContext context)
        {
            if (!(context.BlockPosition is Vector3i pos)) return false;
            var user = context.Player.User;
            var plot = PropertyManager.PlotAt(pos);
            if (PropertyManager.GetOwner(plot) == user) { user.MsgLoc($"You already own plot {plot}."); return false; }
            if (user.Inventory.TotalNumberOfItems(typeof(PropertyClaimItem)) == 0) { user.ErrorLoc($"You need a claim stake to claim plot {plot}."); return false; }
            if (!PropertyManager.TryClaim(user, plot)) { user.ErrorLoc($"Plot {plot} belongs to {PropertyManager.GetOwner(plot)?.Name}."); return false; }
            user.Inventory.TryRemoveItems(typeof(PropertyClaimItem), 1);
            user.MsgLoc($"You claimed plot {plot}.");
            return true;
        }
    }
}
