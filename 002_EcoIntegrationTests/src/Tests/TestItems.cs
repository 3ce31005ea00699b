using System;
using System.Diagnostics;
using System.Threading;
using Eco.Core.Tests;
using Eco.Gameplay.Items;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.IntegrationTests.Framework;
using Eco.Shared.Items;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Tests
{
    using Helpers = Eco.IntegrationTests.Framework.Helpers;
    /// <summary>
    /// Gives out every registered item to exercise serialization, and also fires its left, right
    /// and interact actions.
    /// </summary>
    [ChatCommandHandler]
    static class TestItems
    {
        /// <summary> 
        /// This just gives the user all the items and then removes them.
        /// This will catch issues when the items are serialize/deserialize when given / picked up.
        /// </summary>
        [ChatSubCommand("Test", "Attempts to give the user all of the items, then remove them", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(true)]
        public static void GiveRemoveItems(User user)
        {
            Stopwatch sw = new Stopwatch();
            // reset the users inventory
            user.Inventory.Toolbar.Clear();
            user.Inventory.Carried.Clear();


            sw.Restart();
            foreach (var item in Item.AllItems)
            {
                var itemType = item.GetType();
                try
                {
                    if (ReflectionUtils.IsSerialized(itemType)) // all gameplay types should be serialized
                    {
                        // The toolbar was emptied before this, so the new item should land in slot
                        // 0, which is the slot selected next.
                        user.Inventory.TryAddItem(itemType);

                        // blocks cant be selected without being there
                        if (!itemType.IsSubclassOf(typeof(BlockItem)))
                        {
                            user.Inventory.Toolbar.SelectIndex(user.Player, 0);
                        }

                        // Emptying the inventory after each item keeps slot 0 free for the next
                        // one.
                        user.Inventory.Carried.Clear();
                        user.Inventory.Toolbar.Clear();

                        if (!Helpers.CheckIfUserIsOnline(user, true)) return;
                    }
                }
                catch (Exception e)
                {
                    Helpers.Log(e, itemType, "Exception throw while trying to give item ");
                }
               
            }
            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "All item given in ");
        }








        /// <summary> 
        /// This uses all the items in a few standard ways.
        /// This will catch issues when the items are serialize/deserialize when given / picked up, and when they are being used in the game.
        /// </summary>
        [ChatSubCommand("Test", "Attempts to give the user all items and interact with them", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(true)]
        public static void InteractItems(User user)
        {
            Stopwatch sw = new Stopwatch();

            // reset the users inventory
            user.Inventory.Carried.Clear();
            user.Inventory.Toolbar.Clear();

            sw.Restart();
            foreach (var item in Item.AllItems)
            {
                var itemType = item.GetType();
                try
                {
                    if (ReflectionUtils.IsSerialized(itemType)) // all gameplay types should be serialized
                    {
                        // A fresh instance is created so the actions below run on the same object
                        // that was added to the inventory.
                        var newItem = Item.Create(itemType);
                        user.Inventory.TryAddItem(newItem);

                        // blocks cant be selected without being there
                        if (!itemType.IsSubclassOf(typeof(BlockItem)))
                        {
                            user.Inventory.Toolbar.SelectIndex(user.Player, 0);
                        }

                        // The info has no target or position, so each action runs without anything
                        // to aim at. One info object is reused for all three methods.
                        var InteractionInfo = new InteractionInfo();
                        InteractionContext interaction;


                        InteractionInfo.Method = InteractionMethod.ActLeft; // left click
                        interaction = InteractionInfo.MakeContext(user.Player);
                        newItem.OnActLeft(interaction);


                        InteractionInfo.Method = InteractionMethod.ActRight; // right click
                        interaction = InteractionInfo.MakeContext(user.Player);
                        newItem.OnActRight(interaction);

                        InteractionInfo.Method = InteractionMethod.ActInteract; // interact
                        interaction = InteractionInfo.MakeContext(user.Player);
                        newItem.OnActInteract(interaction);

                        // A short pause between items, so each item's actions can settle before
                        // the inventory is cleared.
                        Thread.Sleep(10);

                        user.Inventory.Carried.Clear();
                        user.Inventory.Toolbar.Clear();

                        // If the admin disconnects, the loop ends without logging success.
                        if (!Helpers.CheckIfUserIsOnline(user, true)) return;
                    }
                }
                catch (Exception e)
                {
                    Helpers.Log(e, itemType, "Exception throw when using item ");
                }
               
            }

            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "All item interacted in ");
        }
    }
}
