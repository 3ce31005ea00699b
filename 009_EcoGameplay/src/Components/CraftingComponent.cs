namespace Eco.Gameplay.Components
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;

    /// <summary>A crafting table: the items it makes, and the work orders users placed at it.</summary>
    public class CraftingComponent : WorldObjectComponent
    {
        readonly List<WorkOrder> workOrders = new List<WorkOrder>();

        /// <summary>The item kinds the table makes.</summary>
        public List<Type> Recipes { get; } = new List<Type>();

        /// <summary>The orders waiting at the table, oldest first (a copy).</summary>
        public IEnumerable<WorkOrder> WorkOrders { get { lock (this.workOrders) return this.workOrders.ToList(); } }

        /// <summary>Places an order for <paramref name="quantity"/> of an item the table makes; null when the user may not use the table or it does not make the item.</summary>
        public WorkOrder AddWorkOrder(User user, Type itemType, int quantity, StorageComponent output)
        {
            if (quantity <= 0 || !this.Recipes.Contains(itemType) || !this.Parent.Auth.CanUse(user)) return null;
            var order = new WorkOrder(user, itemType, quantity, output);
            lock (this.workOrders) this.workOrders.Add(order);
            return order;
        }

        /// <summary>Cancels an order; its owner is told, and so is the canceller when someone else.</summary>
        public bool CancelWorkOrder(Player player, WorkOrder order)
        {
            lock (this.workOrders) if (!this.workOrders.Remove(order)) return false;
            order.Owner?.MsgLoc($"Your work order for {order} at {this.Parent} was cancelled by {player.Name}.");
            if (order.Owner != player.User) player.MsgLoc($"Cancelled the work order for {order} of {order.Owner?.Name} at {this.Parent}.");
            return true;
        }
    }
}
