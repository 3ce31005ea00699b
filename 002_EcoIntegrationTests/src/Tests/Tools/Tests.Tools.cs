/*
 * Provides an admin command that strikes every constructed block type with every hammer tool. For
 * each hammer and each block type marked Constructed, it places the block two steps forward from a
 * fixed start point. It then moves the player back to that point, calls OnActLeft with a HitLeft
 * interaction, and clears the toolbar and carried slot. Exceptions are logged per block type, and
 * the run ends early if the user goes offline; otherwise it reports the total elapsed time.
 */
using Eco.Gameplay.Components;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Chat;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.IntegrationTests.Framework;
using Eco.IntegrationTests.Helpers;
using Eco.Simulation;
using Eco.Simulation.Agents;
using Eco.Simulation.Types;
using Eco.World;
using Eco.World.Blocks;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Shared.View;
using System.Diagnostics;

namespace Eco.IntegrationTests.Tests.Tools
{
    using System;
    using Eco.Gameplay.Interactions;
    using Eco.Mods.TechTree;
    using Eco.Shared.Items;
    using Helpers = Eco.IntegrationTests.Framework.Helpers;
    using World = Eco.World.World;

    [ChatCommandHandler]
    public static class TestHammer
    {
        [ChatSubCommand("Test", "Run a series of chat commands to test the game.", ChatAuthorizationLevel.Admin)]
        public static void Hammers(User user)
        {
            var s = new Stopwatch();
            user.Inventory.Toolbar.Clear();
            user.Inventory.Carried.Clear();
            // The start point is fixed once, and every iteration reuses it.
            Vector3i p = user.Position.CeilingToInt();
            s.Restart();
            
            // Get a list of every item.
            foreach (var item in Item.AllItems)
            {
                //Verify it's a tool and it's a hammer.
                if (item is not ToolItem toolItem || toolItem.ToolCategory is not ToolCategory.Hammer)
                    continue;

                // For every constructed block.
                foreach (Type blockType in BlockManager.BlockTypes)
                {
                    // Verify it's a constructed block.
                    if (!Block.Is<Constructed>(blockType))
                    {
                        // Only block types marked Constructed are struck; everything else
                        // is skipped.
                        continue;
                    }

                    // Create constructed block
                    try
                    {
                        // Set object on a position
                        var worldPos = p + (Vector3i.Forward * 2);
                        // Every block is placed at the same spot and replaces the one from the
                        // previous strike.
                        World.SetBlock(blockType, worldPos);
                        World.GetBlock(worldPos);
                        // Set the player on the same position but directly next to the block
                        user.Player.SetPosition(p);
                        // The HitLeft interaction context is built for this player, then passed to
                        // the hammer's OnActLeft.
                        var context = new InteractionInfo { Method = InteractionMethod.HitLeft, }.MakeContext(user.Player);
                        item.OnActLeft(context);
                        // Both slots are cleared after every strike, so each strike starts from
                        // the same empty toolbar and carried slot.
                        user.Inventory.Toolbar.Clear();
                        user.Inventory.Carried.Clear();
                        // An offline user ends the run without stopping the stopwatch or reporting
                        // success.
                        if (!Helpers.CheckIfUserIsOnline(user))
                        {
                            return; //Finish method.
                        }
                    }
                    catch (Exception e)
                    {
                        // The failing block type is logged and the loop continues with the next
                        // type.
                        Helpers.Log(e, blockType, "Exception throw when using hammer with ");
                    }
                }
            }

            s.Stop();

            // The elapsed time covers every hammer and block pair that was tried.
            Helpers.Success(s.ElapsedMilliseconds, "All objects interacted with the hammer in ");
        }
    }
}
