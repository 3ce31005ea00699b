/*
 * Admin chat commands for testing crafting. One builds a row of workbenches, each owned by a
 * different user and holding random work orders. The other cancels every order at a targeted
 * crafting component. Workorders clamps its arguments and calls SpawnTestingWorkbenches. That
 * method first destroys the benches from the previous run, which are kept in a static list, then
 * spawns one bench per user, six blocks apart along the forward axis. Orders come from
 * AddNewRandomWorkOrdersToWorkbench, which picks a random count and adds that many single orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay;
using Eco.Gameplay.Components;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Gameplay.Systems.Messaging.Notifications;
using Eco.Gameplay.Utils;
using Eco.IntegrationTests;
using Eco.Shared;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Core.Utils;
using Eco.Shared.Services;
using Eco.Shared.Networking;
using Vector3i = Eco.Shared.Math.Vector3i;
using Math = Eco.Shared.Mathf;
using Eco.Plugins.Networking;
using Eco.Gameplay.Systems.Messaging.Chat;
using Eco.World.Blocks;

namespace Eco.IntegrationTests
{
    /// <summary>A static class providing commands to test crafting components.</summary>
    [ChatCommandHandler]
    public static class TestCraftingComponents
    {
        [ChatSubCommand("Test", "Spawn a number of workbenches which in turn will have a number of work orders each to test notifications. (Will destroy previously created workbenches, does not add resources or labor)", ChatAuthorizationLevel.Admin)]
        public static void Workorders(User user, int workbenches = 4, int maximumOrdersPerBench = 4)
        {
            // Clamping caps the scene at 30 benches and 10 orders per bench. Negative values
            // become 0.
            SpawnTestingWorkbenches(user.Player, Math.Clamp(workbenches, 0, 30), Math.Clamp(maximumOrdersPerBench, 0, 10));
        }

        [ChatCommand("Cancels all workorder at the target crafting component", "cancelallwork", ChatAuthorizationLevel.Admin)]
        public static void CancelAll(User user, INetObject target)
        {
            if (target is WorldObject worldObject && worldObject.TryGetComponent(out CraftingComponent component))
            {
                // Each order is cancelled on behalf of the calling player.
                component.WorkOrders.ForEach(workorder =>
                {
                    component.CancelWorkOrder(user.Player, workorder);
                });
            }
        }


        #region Spawn workbenches with workorders

        /// <summary>
        /// Static, so the list outlives a single command. The next run uses it to find and destroy
        /// the previous benches.
        /// </summary>
        private static List<WorldObject> existingWorkbenchWorldObjects = new List<WorldObject>();

        public static void SpawnTestingWorkbenches(Player player, int workbenches = 4, int maximumOrdersPerBench = 4)
        {
            if (existingWorkbenchWorldObjects.Any())
            {
                existingWorkbenchWorldObjects.ForEach(x => x.Destroy());
                // After the old benches are destroyed, the list is replaced with an empty one so
                // it holds only this run's benches.
                existingWorkbenchWorldObjects = new List<WorldObject>();
            }

            var position = player.WorldPosInt();

            // Half the bench count, rounded down, is how many other users' benches the player may
            // submit orders to. For example, both 4 and 5 give 2.
            var playerAuthorized = workbenches / 2;

            // workbenches - 1 other users plus the player gives one bench per user, and the
            // player's own bench comes last.
            TestUtils.GetOrCreateOtherUsers(workbenches - 1).Concat(player.User.SingleItemAsEnumerable())
                .ForEach(user =>
                {
                    var obj   = SpawnWorkbench(user, position, findEmptySpace: true);
                    var store = obj.AddStorageForObject();

                    // Let the player submit orders to some of the created workbenches
                    if (user != player.User && playerAuthorized-- > 0)
                    {
                        obj.Auth.UsersWithConsumerAccess.Add(player.User);
                    }

                    var workbench = obj.GetComponent<CraftingComponent>();
                    // Orders are added on behalf of one of the bench's owners, and their output
                    // goes to the storage just attached to the bench.
                    workbench.AddNewRandomWorkOrdersToWorkbench(workbench.Owners.OneUser(), maximumOrdersPerBench, store);

                    existingWorkbenchWorldObjects.Add(obj);

                    // Each following bench starts 6 blocks further forward. For example, the third
                    // bench starts 12 blocks from the player's position.
                    position += Vector3i.Forward * 6;
                });
        }

        public static WorldObject SpawnWorkbench(User user, Vector3i position, bool findEmptySpace = false)
        {
            // Spawns the object by name and claims it for user at the given position.
            return WorldObjectDebugUtil.SpawnAndClaim("WorkbenchObject", user, position);
        }

        public static void AddNewRandomWorkOrderToWorkbench(this CraftingComponent workbench, User user, StorageComponent storage)
        {
            // Adds one order for the bench, with a quantity taken from RandomUtil.Range(1, 5).
            workbench.Parent.AddWorkOrderForObject(storage, RandomUtil.Range(1, 5));
        }

        public static void AddNewRandomWorkOrdersToWorkbench(this CraftingComponent workbench, User user, int maxCount, StorageComponent storage)
        {
            // The loop runs count times, so a count of 0 or less adds no orders.
            var count = RandomUtil.Range(1, maxCount);
            while (count-- > 0)
            {
                AddNewRandomWorkOrderToWorkbench(workbench, user, storage);
            }
        }

        #endregion
    }
}
