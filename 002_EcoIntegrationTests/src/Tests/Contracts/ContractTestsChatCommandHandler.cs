/*
 * Registers admin chat commands for testing contracts. The Test subcommand picks clause tests from
 * a static dictionary keyed by lowercase clause name. It runs each test with the caller as
 * contractor and another user as client, and it writes assertion errors to the console and moves
 * on to the next test. The payment test finds or spawns a contract board owned by the client,
 * creates a payment-only contract with contract tax at zero, then accepts and completes it. Spawn
 * builds a fixture around the caller's plot: a board, storages, construction posts, a claimed plot
 * and a birch plant, and then one randomized contract for each creatable clause type.
 */
namespace Eco.IntegrationTests.Tests.Contracts
{
    using Eco.Core.Tests;
    using Eco.Gameplay;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Disasters;
    using Eco.Gameplay.Economy;
    using Eco.Gameplay.Economy.Contracts;
    using Eco.Gameplay.Economy.Money;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Property;
    using Eco.Gameplay.Settlements;
    using Eco.Gameplay.Systems.Chat;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;
    using Eco.Gameplay.Utils;
    using Eco.IntegrationTests.Helpers;
    using Eco.Shared.Items;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Services;
    using Eco.Shared.Utils;
    using Eco.Simulation;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;
    using Eco.World;
    using Eco.World.Blocks;
    using System.Threading.Tasks;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Voxel;
    using World = Eco.World.World;

    public class ContractClausePaymentTest : IContractClauseTest
    {
        public async Task TestContractNoDepositNoTaxesCompleted(User contractor, User client)
        {
            // Uses the client-owned board nearest the contractor, or spawns one at the
            // contractor's closest spawn position and claims it for the client. The test method's
            // name is passed in, and the lambda configures the clause before the contract is
            // built.
            var (contract, _) = ContractsHelper.CreateContractWithClause<ContractClausePayment>(Components<ContractBoardComponent>.OwnedBy(client)
                .ClosestTo(contractor).OrSpawnAndClaim(contractor.ClosestSpawnPosition(), client), client, nameof(TestContractNoDepositNoTaxesCompleted),
                clause =>
                {
                    // A payment of 1000 with a deposit of 0 is the no-deposit case that the method
                    // name describes.
                    clause.Payment = 1000;
                    clause.Deposit = 0;
                });

            // An invalid contract is reported through Assertions.Fail before any acceptance is
            // attempted.
            if (!contract.Valid())
            {
                Assertions.Fail(Localizer.DoStr("Created contract is invalid, unable to continue test"), contractor);
            }

            // Contract tax is a global setting, and it is left at 0 after this test finishes.
            EconomyManager.Tax.SetContractTax(0);

            await ContractsHelper.AcceptContractAsync(contractor, contract);
            // CompleteContractAsync returns false when completion does not succeed, and that
            // result is reported as a failure.
            if (!await ContractsHelper.CompleteContractAsync(contractor, contract))
            {
                Assertions.Fail(Localizer.Do($"Failed to complete contract: {contract.Name}"), contractor);
            }

            TestMessages.Info(contractor, Localizer.Do($"Test for {contract.Name} was completed successfully"));
        }

        /// <summary>
        /// Entry point required by IContractClauseTest; it runs the single case defined above.
        /// </summary>
        public async Task RunTestCasesAsync(User contractor, User client)
        {
            await TestContractNoDepositNoTaxesCompleted(contractor, client);
        }
    }

    [ChatCommandHandler]
    public static class ContractTestsChatCommandHandler
    {
        /// <summary>
        /// Lowercases its input, so "Payment" and "PAYMENT" both run the payment test; any other
        /// name does nothing.
        /// </summary>
        private static async Task TestContractClauseAsync(User contractor, User client, string contractClause)
        {
            if (contractClause.ToLower() == "payment")
            {
                await new ContractClausePaymentTest().RunTestCasesAsync(contractor, client);
            }
        }

        /// <summary>
        /// Parent command named "Contracts", which the subcommands below refer to; its body is
        /// empty.
        /// </summary>
        [ChatCommand("Shows commands for contracts.", ChatAuthorizationLevel.Admin)]
        public static void Contracts(User user)
        {

        }

        /// <summary>
        /// Test lowercases the user's input before lookup, so every key here must stay lowercase to
        /// be found.
        /// </summary>
        public static readonly Dictionary<string, IContractClauseTest> ContractClauseTests = new()
        {
            ["payment"] = new ContractClausePaymentTest()
        };

        [ChatSubCommand("Contracts", "Tests founded existing contracts.", ChatAuthorizationLevel.Admin)]
        public static async Task Test(User user, string contractClause = null)
        {
            // With no argument, every registered test runs. A name such as "PAYMENT" becomes
            // "payment" and yields a one-item sequence. An unknown name yields null through the ?.
            // operator.
            IEnumerable<IContractClauseTest> contractClauseTestsToRun = contractClause == null
                ? ContractClauseTests.Values
                : ContractClauseTests.GetOrDefault(contractClause.ToLower())?.SingleItemAsEnumerable();
            if (contractClauseTestsToRun == null)
            {
                user.Player?.ErrorLoc($"No contract test found for {contractClause}.");
                return;
            }

            // The second user plays the client in every test case.
            var testOtherUser = TestUtils.GetOrCreateOtherUser(user);
            foreach (var test in contractClauseTestsToRun)
            {
                // Only IntegrationTestAssertionError is caught here; any other exception leaves
                // the loop and skips the remaining tests.
                try
                {
                    await test.RunTestCasesAsync(user, testOtherUser);
                }
                catch (IntegrationTestAssertionError e)
                {
                    Console.WriteLine(Localizer.Do($"Test {test.GetType().Name} failed with error: {e.Message}"));
                }
            }
        }

        [ChatSubCommand("Contracts", "Create contract board with all the contract's types", ChatAuthorizationLevel.Admin), CITest(false)]
        public static void Spawn(User user)
        {
            var otherUser = TestUtils.GetOrCreateOtherUser(user);
            // Credits the other user with 100000 before any contracts are created on the board
            // they own.
            MoneyCommands.SteamSale(otherUser, 100000);
            var contractBoard = WorldObjectDebugUtil.SpawnAndClaim<ContractBoardComponent>("ContractBoardObject", otherUser, user.Position.XYZi());

            var context = new ContractTestContext();
            // origin is the corner of the plot holding the user. For example, a corner at (100,
            // 200) puts poss[0] on the ground at (110, 210), one block above the top ground block.
            var origin = user.Position.XZi().ToPlotPos().CornerWorldPos;
            var poss = new Vector3i[]
            {
                World.GetTopGroundPos(origin + (10, 10)) + Vector3i.Up, World.GetTopGroundPos(origin + (10, 20)) + Vector3i.Up,
                World.GetTopGroundPos(origin + (10, 30)) + Vector3i.Up, World.GetTopGroundPos(origin + (10, 40)) + Vector3i.Up,
            };
            // Uses the same Z offsets as poss but sits on the plot corner's X line.
            var cornerColumnPoss = new Vector3i[]
            {
                World.GetTopGroundPos(origin + (0, 10)) + Vector3i.Up, World.GetTopGroundPos(origin + (0, 20)) + Vector3i.Up,
                World.GetTopGroundPos(origin + (0, 30)) + Vector3i.Up, World.GetTopGroundPos(origin + (0, 40)) + Vector3i.Up,
            };
            // Each point moves a growing step along Z from its cornerColumnPoss base: 10, 20, 30, 40.
            var steppedPoss = new Vector3i[]
            {
                World.GetTopGroundPos(cornerColumnPoss[0].XZ + (0, 10)) + Vector3i.Up, World.GetTopGroundPos(cornerColumnPoss[1].XZ + (0, 20)) + Vector3i.Up,
                World.GetTopGroundPos(cornerColumnPoss[2].XZ + (0, 30)) + Vector3i.Up, World.GetTopGroundPos(cornerColumnPoss[3].XZ + (0, 40)) + Vector3i.Up,
            };

            // Chests take the first point of each of the two columns.
            context.Chests = new()
            {
                WorldObjectDebugUtil.SpawnAndClaim<PublicStorageComponent>("StorageChestObject", otherUser, cornerColumnPoss[0]),
                WorldObjectDebugUtil.SpawnAndClaim<PublicStorageComponent>("StorageChestObject", otherUser, poss[0]),
            };
            // Five posts: the second point of each column plus the first three stepped points.
            context.ConstructionPosts = new()
            {
                WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, cornerColumnPoss[1]),
                WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, poss[1]),
                WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, steppedPoss[0]),
                WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, steppedPoss[1]),
                WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, steppedPoss[2]),
            };
            // Stockpiles take the third point of each column.
            context.Stockpiles = new()
            {
                WorldObjectDebugUtil.SpawnAndClaim<PublicStorageComponent>("StockpileObject", otherUser, cornerColumnPoss[2]),
                WorldObjectDebugUtil.SpawnAndClaim<PublicStorageComponent>("StockpileObject", otherUser, poss[2])
            };
            // Placed at the furthest cornerColumnPoss point, apart from the other posts.
            context.DistantConstructionPost = WorldObjectDebugUtil.SpawnAndClaim("ConstructionPostObject", otherUser, cornerColumnPoss[3]);
            // Creates a deed for the user and force-claims the plot containing poss[3] for the
            // other user.
            PropertyManager.ForceClaim(PropertyManager.CreateDeed(user), otherUser, poss[3].XZ.ToPlotPos());

            // Matches the species name "Birch" case-insensitively; First() throws if no such
            // species exists.
            var speciesList = EcoSim.AllSpecies.OfType<PlantSpecies>().Where(s => s.Name.EqualsCaseInsensitive("Birch"));
            // Reuses a birch within range 1 of poss[3] when one is found, otherwise spawns one on
            // the top ground there.
            context.DeadTree = EcoSim.PlantSim.PlantsWithinRange(poss[3].XZ, 1,
                plant => plant.Species == speciesList.First()).FirstOrDefault() ?? EcoSim.PlantSim.SpawnPlant(speciesList.First(), World.GetTopGroundPos(poss[3].XZ));
            // The plant is set to full growth whether it was reused or freshly spawned.
            context.DeadTree.GrowthPercent = 1f;

            // Each chest gets a random item count from RandomUtil.Range(1, 5), with size 5.
            context.Chests.ForEach(x => InventoryUtils.ApplyRandomInventory(x.Storage, RandomUtil.Range(1, 5), size: 5));
            // Stockpiles get the same treatment but with justStacks set.
            context.Stockpiles.ForEach(x => InventoryUtils.ApplyRandomInventory(x.Storage, RandomUtil.Range(1, 5), justStacks: true, 5));

            // Every creatable ContractClause type gets defaultQuantity contracts, so raising this
            // value multiplies the total number of contracts.
            var defaultQuantity = 1;
            foreach (var contractClauseType in typeof(ContractClause).CreatableTypes())
            {
                for (int i = 0; i < defaultQuantity; i++)
                {
                    ContractsHelper.CreateContractWithRandomizedClause(contractClauseType, otherUser, contractBoard, context);
                }
            }
        }
    }
}
