namespace Eco.Gameplay.Items
{
    using Eco.Gameplay.Players;
    using Newtonsoft.Json;

    /// <summary>An inventory with one selected stack, as the toolbar: the item in the player's hand.</summary>
    public class SelectionInventory : Inventory
    {
        public SelectionInventory() { }

        public SelectionInventory(int size) : base(size) { }

        public int SelectedIndex { get; set; }
        [JsonIgnore] public ItemStack SelectedStack => this.SelectedIndex < this.stacks.Count ? this.stacks[this.SelectedIndex] : null;
        [JsonIgnore] public Item SelectedItem => this.SelectedStack?.Item;

        /// <summary>Keeps the selection on a stack that exists after the stacks changed.</summary>
        public void RefreshSelectableStacks()
        {
            if (this.SelectedIndex >= this.stacks.Count) this.SelectedIndex = System.Math.Max(0, this.stacks.Count - 1);
        }

        /// <summary>Selects the stack at <paramref name="index"/>; an index outside the inventory is refused.</summary>
        public bool SelectIndex(Player player, int index)
        {
            if (index < 0 || index >= this.stacks.Count) return false;
            this.SelectedIndex = index;
            return true;
        }
    }
}
