/*
 * Provides admin chat commands that exercise item spoilage. They put food on the toolbar, tallow
 * in lamps and food in iceboxes, wait, then message the user with what they find. Each command
 * saves BalanceConfig's shelf-life multiplier, sets it to 0 for a while, ticks SpoilagePlugin by
 * hand, and restores the saved value. The helpers are async void and are not awaited, so their
 * checks run on their own timers, and in TestSpoilage that is after the multiplier has already
 * been restored.
 */
using Eco.Core;
using Eco.Gameplay;
using Eco.Gameplay.Components;
using Eco.Gameplay.Garbage;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Utils;
using Eco.Mods.TechTree;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Simulation;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Shared.Serialization;
using Eco.Shared.Items;
using Eco.World;
using Eco.World.Blocks;
using Eco.Shared.Localization;
using Eco.Core.Utils.Logging;
using System;
using Eco.Gameplay.Economy;
using Eco.Shared.SharedTypes;
using Eco.Gameplay.Systems;
using Eco.Shared.Time;
using Eco.IntegrationTests.Helpers;
using System.Threading.Tasks;

namespace Eco.IntegrationTests.Tests.Tests.Garbage
{
    [ChatCommandHandler]
    public class SpoilageTests
    {
        [ChatSubCommand("Test", "Test spoilage merging and behavior with inventories that have restrictions, recommended to have empty inventory and not to pick anything while testing.", "TestSpoilage", ChatAuthorizationLevel.Admin)]
        public static async void TestSpoilage(User user)
        {
            // The saved value is written back at the end, after the manual tick.
            var savedMultiplier = BalanceConfig.Obj.ShelfLifeMultiplier;
            BalanceConfig.Obj.ShelfLifeMultiplier = 0f;
            // Returns at the helper's first await, so its 1000 ms check happens after this command
            // has finished.
            TestToolbarSpoilage(user, 1000);
            TestTallowLampSpoilage(user, 1000, 0);
            await Task.Delay(10);
            // Runs about 10 ms after the helpers start, while their own delays are still pending.
            PluginManager.GetPlugin<SpoilagePlugin>().Tick(); 
            BalanceConfig.Obj.ShelfLifeMultiplier = savedMultiplier;
        }

        [ChatSubCommand("Test", "Test spoilage merging and behavior with inventories that have restrictions, recommended to have empty inventory and not to pick anything while testing.", "TestSpoilageMultiThread", ChatAuthorizationLevel.Admin)]
        public static async void TestSpoilageMultiThread(User user)
        {
            var savedMultiplier = BalanceConfig.Obj.ShelfLifeMultiplier;
            // Levels a 50 by 50 grass area starting 50 blocks back in X and Z from the user before
            // anything is spawned.
            await WorldObjectDebugUtil.LevelTerrainAsync(Vector2i.One * 50, user.Position.XYZi() - new Vector3i(50, 0, 50), typeof(GrassBlock), user.Player);

            // For i from 1 to 10, a lamp goes i blocks left of the plot center. For i = 1 to 3, an
            // icebox is spawned and later picked up; for i = 4 to 10, an icebox is spawned on the
            // thread pool and left in place.
            for (int i = 1; i <= 10; i++)
            {
                TestTallowLampSpoilage(user, 8000, i);
                if (i < 4)
                {
                    CreateIceBoxThenDestroy(user, i);
                }
                else
                {
                    // For-loop variables are shared across iterations, so the lambda captures a
                    // per-iteration copy instead of i.
                    var offset = i;
                    Task.Run(() => CreateIceBox(user, offset));
                }
            }
            // 6500 ms outlasts the icebox sequence's three 2000 ms waits (6000 ms) before the
            // multiplier drops to 0.
            await Task.Delay(6500);
            BalanceConfig.Obj.ShelfLifeMultiplier = 0f;
            await Task.Delay(1000);
            PluginManager.GetPlugin<SpoilagePlugin>().Tick();
            BalanceConfig.Obj.ShelfLifeMultiplier = savedMultiplier;
        }

        [ChatSubCommand("Dev", "Test spoilage merging and behavior with inventories that have restrictions, recommended to have empty inventory and not to pick anything while testing.", "ForceSpoilageTick", ChatAuthorizationLevel.Admin)]
        public static void ForceSpoilageTick(User user)
        {
            PluginManager.GetPlugin<SpoilagePlugin>().Tick();
        }

        private static async void TestToolbarSpoilage(User user, int delay)
        {
            user.Inventory.Toolbar.AddItem<TomatoItem>();
            user.Inventory.Toolbar.AddItem<TomatoSeedItem>();
            user.Inventory.Toolbar.AddItem<RiceItem>();
            user.Inventory.Toolbar.AddItem<WheatItem>();
            user.Inventory.Toolbar.AddItem<WheatSeedItem>();
            user.Inventory.Toolbar.AddItem<PumpkinItem>();
            user.Inventory.Toolbar.AddItem<PumpkinSeedItem>();
            user.Inventory.Toolbar.AddItem<VegetableSoupItem>();
            user.Inventory.Toolbar.AddItem<SharkFilletSoupItem>();
            user.Inventory.Toolbar.AddItem<MeatPieItem>();

            await Task.Delay(delay);

            bool found = false;
            // The check passes only if a single SpoiledFoodItem stack holds exactly 10, matching
            // the ten single items added above.
            foreach (ItemStack itemStack in user.Inventory.Toolbar.ManipulatableStacks)
            {
                if (itemStack.Item is SpoiledFoodItem && itemStack.Quantity == 10)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                user.MsgLocStr("Found Spoiled Item as expected");
            }
            else
            {
                user.MsgLocStr("No Spoiled Item found");
            }
        }

        private static async void TestTallowLampSpoilage(User user, int delay, int offset)
        {
            // An offset of 0 puts the lamp at the plot center; each step of offset moves it one
            // block left.
            var tallowLamp = WorldObjectDebugUtil.Spawn(typeof(TallowLampObject), user, user.Player.PlotPos().CenterWorldPos + Vector2i.Left * offset);
           
            // Ten tallow go into the lamp's fuel inventory, and the check below expects none of
            // them to remain.
            tallowLamp.GetComponent<FuelSupplyComponent>().Inventory.AddItems<TallowItem>(10);

            await Task.Delay(delay);

            // Any non-null item left after the delay is reported, and the method returns at the
            // first one found.
            foreach (ItemStack itemStack in tallowLamp.GetComponent<FuelSupplyComponent>().Inventory.ManipulatableStacks)
            {
                if (itemStack.Item != null)
                {
                    user.MsgLocStr("Item found while it should be removed.");
                    return;
                }
            }
            user.MsgLocStr("Food Item was removed as expected.");
        }

        /// <summary>
        /// Reads the tomato expiration inside the icebox after 2 s, picks the icebox up into the
        /// user's inventory at 4 s, and reads the expiration again from the user's inventory at 6
        /// s.
        /// </summary>
        private static async void CreateIceBoxThenDestroy(User user, int offset)
        {
            var IceBoxObject = CreateIceBox(user, offset);
            var storageItem = IceBoxObject.GetComponent<StorageComponent>();
            await Task.Delay(2000);
            GetTomatoSpoilageTimeFromInventory(storageItem.Inventory);
            await Task.Delay(2000);
            IceBoxObject.TryPickUpNow(user.Player, user.Inventory, 0f);
            await Task.Delay(2000);
            GetTomatoSpoilageTimeFromInventory(user.Inventory);
        }

        private static WorldObject CreateIceBox(User user, int offset)
        {
            // Each offset step moves the icebox 3 blocks right; for example, offset 4 places it 12
            // blocks from the plot center.
            var obj = WorldObjectDebugUtil.Spawn(typeof(IceboxObject), user, user.Player.PlotPos().CenterWorldPos + Vector2i.Right * 3 * offset);
            var storageItem = obj.GetComponent<StorageComponent>();
            storageItem.Inventory.AddItems<TomatoItem>(10);
            storageItem.Inventory.AddItems<RiceItem>(10);
            storageItem.Inventory.AddItems<WheatItem>(10);
            storageItem.Inventory.AddItems<PumpkinItem>(10);
            storageItem.Inventory.AddItems<VegetableSoupItem>(10);
            return obj;
        }

        /// <summary>
        /// Returns the expiration time of the first tomato stack found, or 0 when the inventory
        /// holds no tomato.
        /// </summary>
        private static double GetTomatoSpoilageTimeFromInventory(Inventory inv)
        {
            foreach (ItemStack itemStack in inv.ManipulatableStacks)
            {
                if (itemStack.Item is TomatoItem tomato)
                {
                    var time = tomato.SpoilageTime;
                    return time.ExpirationTime();
                }
            }
            return 0;
        }
    }
}
