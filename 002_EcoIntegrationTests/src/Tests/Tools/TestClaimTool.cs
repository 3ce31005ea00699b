/*
 * Test command that levels the ground with GrassBlock, clears the inventory and unclaims, then
 * gives a property tool (selected in toolbar slot 0) and two property claim items. It then
 * right-clicks and left-clicks the selected item against the block under the user. Nothing here
 * catches exceptions, so any failure reaches the command caller.
 */
using System.Diagnostics;
using Eco.Core.Tests;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Interactions;
using Eco.IntegrationTests.Framework;
using Eco.Shared.Items;
using Eco.Shared.Math;

namespace Eco.IntegrationTests.Tests.Tools
{
    using Helpers = Eco.IntegrationTests.Framework.Helpers;

    [ChatCommandHandler]
    public static class TestClaimTool
    {

        [ChatSubCommand("Test", "Test claiming and unclaiming property.", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(false)]
        public static void PropertyClaimTool(User user)
        {
            Stopwatch sw = new Stopwatch();
            sw.Restart();

            AdminCommands.Level(user, 15, 15, "GrassBlock");
            user.Inventory.Carried.Clear();
            user.Inventory.Toolbar.Clear();
            

            PropertyCommands.Unclaim(user);
            AdminCommands.Give(user, "propertytool");
            user.Inventory.Toolbar.SelectIndex(user.Player, 0);
            AdminCommands.Give(user, "propertyclaimitem", 2);

            var interactionInfo = new InteractionInfo { Method = InteractionMethod.ActLeft };

            var interaction = interactionInfo.MakeContext(user.Player);
            interaction.Distance = 1.06f; //default
            // The int casts truncate toward zero, so X = -0.5 becomes 0, not -1.
            Vector3i target = new Vector3i((int)user.Position.X, (int)user.Position.Y, (int)user.Position.Z);
            target += Vector3i.Down;// get the block below the player. (The player will be standing ontop of the grass block were it first spawned)
            // Block and BlockPosition both describe the cell directly below the truncated user
            // position.
            interaction.Block = World.World.GetBlock(target);
            interaction.BlockPosition = target;
            user.Inventory.Toolbar.SelectedItem.OnActRight(interaction);// we hit the grassblock
            user.Inventory.Toolbar.SelectedItem.OnActLeft(interaction); // and claim it using the second item

            // stop the timer 
            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "Property claimed in ");
        }
    }
}
