namespace Eco.Gameplay.Garbage
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Mods.TechTree;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>
    /// Every ten seconds turns the spoiled food in every user's and world object's inventory into spoiled food, merged into
    /// as few stacks as fit; an inventory that does not take spoiled food (a fuel slot) loses it.
    /// </summary>
    public class SpoilagePlugin : IServerPlugin, IWorkerPlugin
    {
        public string GetStatus()   => string.Empty;
        public string GetCategory() => Localizer.DoStr("Gameplay");

        /// <summary>The inventories food can be in.</summary>
        static IEnumerable<Inventory> Inventories() =>
            UserManager.Users.SelectMany(user => new Inventory[] { user.Inventory.Toolbar, user.Inventory.Backpack, user.Inventory.Carried })
                .Concat(WorldObjectManager.All.SelectMany(obj => obj.Components.OfType<IHasInventory>().Select(c => c.Inventory)));

        /// <summary>Spoils what is due now; returns how many items spoiled.</summary>
        public int Tick()
        {
            var total = 0;
            foreach (var inventory in Inventories())
            {
                int spoiled;
                lock (inventory)
                {
                    var stacks = inventory.Stacks.Where(s => s.Item is FoodItem food && food.SpoilageTime.Spoiled).ToList();
                    spoiled = stacks.Sum(s => s.Quantity);
                    stacks.ForEach(s => { s.Item = null; s.Quantity = 0; });
                }
                if (spoiled > 0 && inventory.Accepts(typeof(SpoiledFoodItem))) inventory.TryAddItems(typeof(SpoiledFoodItem), spoiled);
                total += spoiled;
            }
            if (total > 0) Log.Debug($"{total} items spoiled.");
            return total;
        }

        public async Task DoWork(CancellationToken token)
        {
            this.Tick();
            try { await Task.Delay(10000, token); } catch (TaskCanceledException) { }
        }
    }
}
