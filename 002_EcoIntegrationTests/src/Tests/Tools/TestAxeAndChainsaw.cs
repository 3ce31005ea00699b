/*
 * Chat test that chops a tree with each tool item whose type name contains "Axe" or "Chainsaw".
 * Before timing starts it runs KillTrees for the user with 10. For each tool it clears the
 * inventory, clones the item and hands it to a routine that spawns a fully grown Birch two cells
 * forward and left-clicks it with a hand-built interaction context. The clicks stop once the plant
 * is dead or after 100 hits. Any failure, including the 100-hit timeout, is logged against that
 * tool and the loop goes on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Eco.Core.Tests;
using Eco.Core.Utils;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players.Food;
using Eco.IntegrationTests.Framework;
using Eco.Shared.Items;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using Eco.Simulation;
using Eco.Simulation.Agents;
using Eco.Simulation.Types;
using Eco.World;
using static Eco.Gameplay.Systems.Messaging.Chat.Commands.AdminCommands;

namespace Eco.IntegrationTests.Tests.Tools
{
    using Helpers = Eco.IntegrationTests.Framework.Helpers;

    [ChatCommandHandler]
    public static class TestAxeAndChainsaw
    {

        [ChatSubCommand("Test", "Test cutting trees with axe and chainsaw.", ChatAuthorizationLevel.DevOrAdmin)]
        public static void AxesAndChainsaw(User user)
        {
            Stopwatch sw = new Stopwatch();
            // Because KillTrees runs before the stopwatch is restarted, its cost is left out of
            // the reported time.
            KillTrees(user, 10);

            sw.Restart();
            foreach (var item in Eco.Gameplay.Items.Item.AllItems.Where(x => x.IsTool))
            {
                // This is a substring match, so any tool type whose name contains either word
                // anywhere is tested.
                if (item.GetType().Name.Contains("Axe") || item.GetType().Name.Contains("Chainsaw"))
                {
                    try
                    {
                        user.Inventory.Carried.Clear();
                        user.Inventory.Toolbar.Clear();
                        var itemClone = item.Clone;
                        SimulateCuttingDownATree(user, itemClone);
                    }
                    catch (Exception e)
                    {
                        Helpers.Log(e, item.Type, "Exception thrown while trying to cut down trees with ");
                    }
                }
            }
            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "Trees cut down in ");
        }

        private static void SimulateCuttingDownATree(User user, Item item)
        {
            user.Inventory.Toolbar.SelectIndex(user.Player, 0);

            var spawnPos = user.Position.CeilingToInt() + Vector3i.Forward * 2;
            // First() throws if no Birch species exists; the caller's catch then logs this for
            // every matching tool.
            var Birch = EcoSim.AllSpecies.OfType<PlantSpecies>().Where(s => s.Name.EqualsCaseInsensitive("Birch")).First();
            var plant = EcoSim.PlantSim.SpawnPlant(Birch, spawnPos);
            plant.GrowthPercent = 1;

            var interactionInfo = new InteractionInfo { Method = InteractionMethod.ActLeft };
            // The target object is looked up in the NetObjectManager by the ID of the block now at
            // the spawn cell.
            interactionInfo.TargetObject = NetObjectManager.Default.GetObject<INetObject>(World.World.GetBlock(spawnPos).GetID());
 

            var interaction = interactionInfo.MakeContext(user.Player);
            interaction.SelectedStack = new ItemStack(item, 1);
            interaction.Distance = 1.06f;
            interaction.Target = plant as IInteractableObject;
            // The hit lands one cell above the spawned plant's base.
            interaction.HitPosition = spawnPos + Vector3i.Up;

            // lets just hit it 100 times, the chainsaw can chop 10 at once so lets make sure this is not a problem.
            for (int i = 0; i < 100; i++)
            {
                if (user != null)
                    FoodChatCommands.Eat(user);
                item.OnActLeft(interaction);
                // Success is just the plant reporting Dead within 100 hits; any other outcome
                // falls through to the timeout exception.
                if (plant.Dead) return; // the tree is away
            }
            // timeout.
            throw new Exception("Failed to chop down a tree with 100 hits");
        }
    }
}
