/*
 * Two test commands walk every block type known to the block manager and exercise each one at a
 * single cell two steps forward of the caller's rounded-up position. The first sets and then
 * deletes each serialized concrete block. It spawns a fully grown, tended plant instead for plant
 * block types that match a species, and skips world object blocks. The second places each concrete
 * pickupable block, has the user act-interact with it, then empties the toolbar and carried
 * inventory. Each type runs in its own try/catch, so a failure is logged and the loop moves on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Eco.Core.Tests;
using Eco.Gameplay.Players;
using Eco.Gameplay.Plants;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Interactions;
using Eco.IntegrationTests.Framework;
using Eco.Shared.Items;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation;
using Eco.Simulation.Agents;
using Eco.Simulation.Types;
using Eco.World;
using Eco.World.Blocks;
using static Eco.World.World;
using static Eco.World.BlockManager;

namespace Eco.IntegrationTests.Tests
{
    using Helpers = Eco.IntegrationTests.Framework.Helpers;
    /// <summary>
    /// Holds only static methods, which the attributes expose as Test chat subcommands limited to
    /// dev or admin users.
    /// </summary>
    [ChatCommandHandler]
    class TestBlockPlacement
    {
        // these blocks are only placeable on certain blocks it is easier not to execute them
        private static string[] ignorelist = new string[] { "Garbage" };

        
        // The integration test functions are automatically bound to chat commands (yay!)
        [ChatSubCommand("Test", "Attempts placing all world block objects in the world", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(false)]
        public static void PlaceAllWorldBlocks(User user)
        {
            Stopwatch sw = new Stopwatch();
            var pos = user.Position.CeilingToInt();
            sw.Restart();
            foreach (var blockType in BlockTypes.Where(x => !x.IsAbstract))
            {
                try
                {
                    // Names that Helpers.IgnoreThisObject matches against ignorelist are skipped
                    // without logging.
                    if (Helpers.IgnoreThisObject(blockType.Name, ignorelist)) continue;

                    // Types that fail the serialization check are skipped silently.
                    if (ReflectionUtils.IsSerialized(blockType)) // all gameplay types should be serialized
                    {
                        var spawnPos = pos + Vector3i.Forward * 2;

                        if (typeof(InteractablePlantBlock).IsAssignableFrom(blockType) || typeof(PlantBlock).IsAssignableFrom(blockType) || blockType == typeof(PlantBlock))
                        {
                            // The species name comes from the type name: for X.Y.BirchBlock,
                            // Split('.').Last() gives BirchBlock, removing every "Block" gives
                            // Birch, and that is compared case-insensitively.
                            var plant = EcoSim.AllSpecies.OfType<PlantSpecies>().FirstOrDefault(s => s.Name.EqualsCaseInsensitive(blockType.ToString().Split('.').Last().Replace("Block", string.Empty)));

                            // With no matching species nothing is spawned, but the continue below
                            // still keeps this type away from SetBlock.
                            if (plant != null)
                            {
                                var plantAgent = EcoSim.PlantSim.SpawnPlant(plant, spawnPos);
                                plantAgent.GrowthPercent = 1;
                                plantAgent.Tended = true;
                            }
                            continue;
                        }
                        else if ((typeof(WorldObjectBlock).IsAssignableFrom(blockType) || blockType == typeof(WorldObjectBlock)))
                        {
                            continue;// world object blocks don't work in place just yet
                        }
                            
                        
                        // Setting and then deleting the block leaves the shared spawn cell empty
                        // for the next type.
                        SetBlock(blockType, spawnPos);
                        DeleteBlock(spawnPos);

                        // Returning here when the user is offline skips the remaining types and
                        // the success message.
                        if (!Helpers.CheckIfUserIsOnline(user, true)) return;
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged with the block type, and the loop continues with the
                    // next type.
                    Helpers.Log(e, blockType, "Exception thrown when trying to place ");
                }
            }
           
            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "All blocks placed in ");
        }


        // The integration test functions are automatically bound to chat commands (yay!)
        [ChatSubCommand("Test", "Attempts picking up all world block objects in the world", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(false)]
        public static void PickupBlock(User user)
        {
            Stopwatch sw = new Stopwatch();
            var pos = user.Position.CeilingToInt();
            sw.Restart();
            // Any type that throws is logged and skipped.
            foreach (var blockType in BlockTypes)
            {
                try
                {
                    // Only concrete types deriving from PickupableBlock are exercised; all other
                    // types do no work.
                    if (typeof(PickupableBlock).IsAssignableFrom(blockType) && !blockType.IsAbstract)
                    {
                        var spawnPos = pos + Vector3i.Forward * 2;
                        SetBlock(blockType, spawnPos);

                        // Reads the placed block back from the spawn cell; if it is not a
                        // PickupableBlock the cast gives null, the call below throws, and the
                        // catch logs it.
                        var block = World.World.GetBlock(spawnPos) as PickupableBlock;
                        
                        // set the user position
                        user.Player.SetPosition(pos);

                        // interact with the block
                        var interaction = new InteractionInfo { BlockPosition = spawnPos, Method = InteractionMethod.ActInteract }.MakeContext(user.Player);
                        // Runs the block's interact handler with a context built for the user's
                        // player and aimed at the spawn cell.
                        block.OnActInteract(interaction);

                        // clear the inventory as it will start to overflow
                        user.Inventory.Toolbar.Clear();
                        user.Inventory.Carried.Clear();

                        if (!Helpers.CheckIfUserIsOnline(user, true)) return;
                    }
                }
                catch (Exception e)
                {
                    Helpers.Log(e, blockType, "Exception throw while trying to pick ");
                }

            }
            sw.Stop();
            Helpers.Success(sw.ElapsedMilliseconds, "All blocks picked up in ");
        }
    }
}
