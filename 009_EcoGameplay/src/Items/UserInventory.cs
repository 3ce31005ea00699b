namespace Eco.Gameplay.Items
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    /// <summary>What a user holds: the toolbar, the backpack, and the carried slot (for what is held in the hands). Items go to the toolbar, then the backpack.</summary>
    public class UserInventory : Inventory
    {
        public SelectionInventory Toolbar { get; set; } = new SelectionInventory(10);
        public Inventory Backpack { get; set; } = new Inventory(24);
        public Inventory Carried { get; set; } = new Inventory(1);

        /// <summary>The toolbar and backpack together, without the carried slot.</summary>
        [JsonIgnore] public UserInventory ToolbarBackpack => this;

        [JsonIgnore] public override IEnumerable<ItemStack> Stacks => this.Toolbar.Stacks.Concat(this.Backpack.Stacks);

        public override void Clear()
        {
            base.Clear();
            this.Carried.Clear();
        }
    }
}
