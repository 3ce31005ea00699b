namespace Eco.Gameplay.Components
{
    using System;
    using Eco.Gameplay.Players;

    /// <summary>An order at a crafting table: make <see cref="Quantity"/> of an item for a user, into a storage.</summary>
    public class WorkOrder
    {
        public WorkOrder(User owner, Type itemType, int quantity, StorageComponent output)
        {
            this.Owner    = owner;
            this.ItemType = itemType;
            this.Quantity = quantity;
            this.Output   = output;
        }

        public User Owner { get; }
        public Type ItemType { get; }
        public int Quantity { get; }
        /// <summary>Where the made items go.</summary>
        public StorageComponent Output { get; }

        public override string ToString() => $"{this.Quantity} {this.ItemType.Name}";
    }
}
