/*
 * Tests the chat commands and helper methods that the integration tests rely on, inside an
 * in-process gameplay run. Each test starts from WorldRun, which builds a fresh 32-block cube
 * world. Tests then send commands through run.Chat.ReceiveChatAsync, or call helpers directly.
 * Afterwards they check blocks, inventories, notifications, world objects or report files. Tests
 * that need plants, animals or routes first construct the simulation singletons themselves
 * (EcoSim, EcoDef and, for the hare test, time, climate and route managers).
 */
using Eco.Core.Plugins;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.Components;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Economy.Contracts;
using Eco.Gameplay.Garbage;
using Eco.Gameplay.Systems;
using Eco.Gameplay.Utils;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Players.Food;
using Eco.Shared.Items;
using Eco.Simulation;
using Eco.Simulation.Settings;
using Eco.Simulation.Types;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Systems.Messaging.Chat;
using Eco.IntegrationTests.Helpers;
using Eco.IntegrationTests.Tests;
using Eco.Mods.TechTree;
using Eco.Plugins.Networking;
using Eco.Shared.Authentication;
using Eco.Shared.IoC;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.World.Blocks;
using Xunit;

namespace Eco.Gameplay.Tests
{
    using World = Eco.World.World;

    public class IntegrationTestCommandsTests
    {
        /// <summary>A small world of stone with a grass top at height 10, and the chat with the integration tests' commands.</summary>
        static readonly Lazy<bool> BlockTraits = new Lazy<bool>(() => { Eco.World.Block.Initialize(); return true; });

        /// <summary>
        /// Builds the world that every test here shares. In each x,z column, y 0–9 is stone and y
        /// 10 is grass, so y 11 is the first free layer on the surface. That is why users and
        /// objects in these tests are placed at y 11.
        /// </summary>
        static GameplayRun WorldRun()
        {
            // Reading Value runs Block.Initialize only on the first WorldRun in the test process;
            // later calls reuse the cached true.
            _ = BlockTraits.Value;
            typeof(IntegrationTests.Tests.IntegrationTests).ToString();
            var run = new GameplayRun();
            new PropertyManager();
            new WorldObjectManager();
            // ToList takes a snapshot first, so objects are destroyed without iterating the live
            // collection. Object counts checked later, such as three workbenches, then start from
            // zero.
            WorldObjectManager.All.ToList().ForEach(obj => obj.Destroy());
            World.Initialize(new Vector3i(32, 32, 32));
            for (var x = 0; x < 32; x++)
                for (var z = 0; z < 32; z++)
                {
                    // Stone fills y 0 to 9 and grass caps the column at y 10, giving a flat
                    // surface whose top solid block is y 10 everywhere.
                    for (var y = 0; y < 10; y++) World.SetBlock(typeof(StoneBlock), new Vector3i(x, y, z));
                    World.SetBlock(typeof(GrassBlock), new Vector3i(x, 10, z));
                }
            return run;
        }

        [Fact]
        public async Task QARunTestRunsTheNamedTestOnTheWorldAndListsTheTestsForAnUnknownName()
        {
            using var run = WorldRun();
            UserManager.Config.Devs.Add("Dev");
            var dev = GameplayRun.LoggedIn("Dev");
            dev.Position = new Vector3i(5, 11, 5);

            // The name lacks the Test prefix, so the lookup fails. The reply then lists the
            // available tests, and the next assert checks that the full name TestPropertyClaimTool
            // is among them.
            await run.Chat.ReceiveChatAsync(dev, "/QA RunTest PropertyClaimTool");
            Assert.Contains("Couldn't find test 'PropertyClaimTool'. Available tests:", dev.Notifications.Last().Text.ToString());
            Assert.Contains("TestPropertyClaimTool", dev.Notifications.Last().Text.ToString());

            await run.Chat.ReceiveChatAsync(dev, "/QA RunTest TestPropertyClaimTool");
            Assert.Contains("Running test TestPropertyClaimTool", dev.Notifications.Select(n => n.Text.ToString()));
            // The deed is looked up by the x,z of the user's position (5,11,5), which gives plot
            // (5,5).
            Assert.Equal(dev, PropertyManager.GetDeed(new Vector2i(5, 5))?.Owner);
            Assert.Equal(1, dev.Inventory.TotalNumberOfItems(typeof(PropertyClaimItem)));
            Assert.IsType<GrassBlock>(World.GetBlock(new Vector3i(5, 10, 5)));
            // The pass line is read from the results-only report in the run folder's Dump
            // directory, the same file the test-mode server tests read.
            Assert.Contains("TestPropertyClaimTool: Test Passed", File.ReadAllText(Path.Combine(run.Folder, "Dump", "AutomatedRESULTSONLYTestReport.log")));
        }

        [Fact]
        public void ComponentHelpersFindTheOwnersClosestObjectAndSpawnOnlyWhenNoneIsFound()
        {
            using var run = WorldRun();
            var (ann, bob) = (GameplayRun.LoggedIn("HelperAnn"), GameplayRun.LoggedIn("HelperBob"));
            ann.Position = new Vector3i(2, 11, 2);
            // The user owns no storage yet, so ClosestTo yields null. The next line relies on that
            // null to trigger the spawn.
            Assert.Null(Components<StorageComponent>.OwnedBy(ann).ClosestTo(ann));

            // Because the lookup returned null, OrSpawnAndClaim spawns a chest at (4,11,4) and
            // claims it for the user.
            var near = Components<StorageComponent>.OwnedBy(ann).ClosestTo(ann).OrSpawnAndClaim("StorageChestObject", new Vector3i(4, 11, 4), ann);
            var far = WorldObjectDebugUtil.SpawnAndClaim<StorageComponent>("StorageChestObject", ann, new Vector3i(20, 11, 20));
            var bobs = WorldObjectDebugUtil.SpawnAndClaim<StorageComponent>("StorageChestObject", bob, new Vector3i(2, 11, 3));

            // From (2,11,2), the near chest is about 2.8 blocks away (offset 2,0,2) and the far
            // one about 25.5 (offset 18,0,18). The near chest therefore wins.
            Assert.Same(near, Components<StorageComponent>.OwnedBy(ann).ClosestTo(ann));
            // OwnedBy filters by owner before distance is compared. The other user's only chest is
            // returned even when measured from the far corner (30,11,30).
            Assert.Same(bobs, Components<StorageComponent>.OwnedBy(bob).ClosestTo(new System.Numerics.Vector3(30, 11, 30)));
            Assert.Contains(bobs, Components<StorageComponent>.All);
            // Given an existing component, OrSpawnAndClaim returns it unchanged and spawns
            // nothing. The next assert confirms this, since the user still owns exactly two
            // chests.
            Assert.Same(near, near.OrSpawnAndClaim("StorageChestObject", new Vector3i(8, 11, 8), ann));
            // Both sides are ordered by parent object ID so the comparison ignores enumeration
            // order.
            Assert.Equal(new[] { near, far }.OrderBy(c => c.Parent.ID), Components<StorageComponent>.OwnedBy(ann).OrderBy(c => c.Parent.ID));
        }

        [Fact]
        public async Task WorkordersSpawnsBenchesWithOrdersAndCancelAllWorkCancelsThemWithNotice()
        {
            using var run = WorldRun();
            var admin = GameplayRun.LoggedIn("Admin");
            admin.Position = new Vector3i(4, 11, 4);

            // The asserts that follow expect three workbenches and three storage chests. Exactly
            // one bench is owned by the admin and holds one or two work orders.
            await run.Chat.ReceiveChatAsync(admin, "/Test Workorders 3, 2");
            var benches = WorldObjectManager.All.OfType<WorkbenchObject>().OrderBy(b => b.ID).ToList();
            Assert.Equal(3, benches.Count);
            Assert.Equal(3, WorldObjectManager.All.OfType<StorageChestObject>().Count());
            var mine = benches.Single(b => b.Owners == admin);
            var other = benches.First(b => b.Owners != admin);
            // A bench the admin doesn't own still grants the admin consumer access.
            Assert.Contains(admin, other.Auth.UsersWithConsumerAccess);
            var orders = mine.GetComponent<CraftingComponent>().WorkOrders.ToList();
            Assert.InRange(orders.Count, 1, 2);

            // The bench is addressed by its object ID.
            await run.Chat.ReceiveChatAsync(admin, $"/cancelallwork {mine.ID}");
            Assert.Empty(mine.GetComponent<CraftingComponent>().WorkOrders);
            Assert.StartsWith("Your work order for", admin.Notifications.Last().Text.ToString());
            // ID 9999 matches no object in this small world, so the command answers with an error
            // notice.
            await run.Chat.ReceiveChatAsync(admin, "/cancelallwork 9999");
            Assert.Contains("not a valid INetObject", admin.Notifications.Last().Text.ToString());
        }

        [Fact]
        public void SpoiledFoodMergesIntoOneStackLeavesFuelSlotsAndKeepsItsAgeWhenPickedUp()
        {
            using var run = WorldRun();
            var user = GameplayRun.LoggedIn("Cook");
            user.Position = new Vector3i(12, 11, 12);
            // The toolbar gets 1 tomato, 1 rice and 3 meat pies, which is five food items.
            user.Inventory.Toolbar.AddItem<TomatoItem>();
            user.Inventory.Toolbar.AddItem<RiceItem>();
            user.Inventory.Toolbar.AddItems<MeatPieItem>(3);
            var lamp = WorldObjectDebugUtil.Spawn(typeof(TallowLampObject), user, new Vector2i(14, 14));
            Assert.Equal(new Vector3i(14, 11, 14), lamp.Position3i);
            Assert.True(lamp.GetComponent<FuelSupplyComponent>().Inventory.TryAddItems(typeof(TallowItem), 10));
            // The fuel slots accept tallow but reject a tomato.
            Assert.False(lamp.GetComponent<FuelSupplyComponent>().Inventory.TryAddItems(typeof(TomatoItem), 1));
            var icebox = WorldObjectDebugUtil.Spawn(typeof(IceboxObject), user, new Vector2i(16, 14));
            icebox.GetComponent<StorageComponent>().Inventory.AddItems<PumpkinItem>(4);
            // The pumpkins' creation time is recorded so the test can check that pickup doesn't
            // reset it.
            var pumpkinAge = ((FoodItem)icebox.GetComponent<StorageComponent>().Inventory.NonEmptyStacks.Single().Item).SpoilageTime.Created;

            var spoilage = new SpoilagePlugin();
            // At normal shelf life nothing is due to spoil yet, so the first tick reports 0.
            Assert.Equal(0, spoilage.Tick());
            // A zero multiplier lets the freshly created food spoil on the next tick. The finally
            // block restores 1 so later tests in the process see normal shelf life.
            BalanceConfig.Obj.ShelfLifeMultiplier = 0;
            try
            {
                // Picking up the icebox moves its four pumpkins into the user's inventory and
                // destroys the icebox.
                Assert.True(icebox.TryPickUpNow(user.Player, user.Inventory, 0));
                Assert.True(icebox.IsDestroyed);
                var pumpkins = user.Inventory.NonEmptyStacks.Single(s => s.Item is PumpkinItem);
                Assert.Equal(pumpkinAge, ((FoodItem)pumpkins.Item).SpoilageTime.Created);

                // The expected 19 equals the 10 tallow in the lamp plus the 9 foods the user now
                // holds (1 tomato, 1 rice, 3 pies, 4 pumpkins).
                Assert.Equal(19, spoilage.Tick());
            }
            finally { BalanceConfig.Obj.ShelfLifeMultiplier = 1; }
            var spoiled = Assert.Single(user.Inventory.NonEmptyStacks);
            Assert.IsType<SpoiledFoodItem>(spoiled.Item);
            // All 9 spoiled items from the user's stacks merge into one stack. The lamp's fuel
            // inventory ends empty.
            Assert.Equal(9, spoiled.Quantity);
            Assert.True(lamp.GetComponent<FuelSupplyComponent>().Inventory.IsEmpty);
        }

        [Fact]
        public void HammerTakesDownTheConstructedBlockAheadIntoTheInventory()
        {
            using var run = WorldRun();
            var builder = GameplayRun.LoggedIn("Builder");
            builder.Position = new Vector3i(5, 11, 5);
            // The log is placed two blocks along +z from the builder, at the builder's height. The
            // first strike reaches it without any rotation being set.
            World.SetBlock(typeof(HewnLogBlock), new Vector3i(5, 11, 7));
            var hammer = (ToolItem)Item.Create(typeof(HammerItem));

            Assert.True(hammer.OnActLeft(new InteractionInfo { Method = InteractionMethod.HitLeft }.MakeContext(builder.Player)));
            Assert.IsType<EmptyBlock>(World.GetBlock(new Vector3i(5, 11, 7)));
            Assert.Equal(1, builder.Inventory.TotalNumberOfItems(typeof(HewnLogItem)));
            // The durability check pins the wear of exactly one successful strike.
            Assert.Equal(99.5f, hammer.Durability);
            // Looking down, the hammer strikes the ground, which is no constructed block.
            builder.Player.SetPositionAndRotation(new Vector3i(5, 11, 5), new Quaternion(0.7071f, 0, 0, 0.7071f));
            Assert.False(hammer.OnActLeft(new InteractionInfo { Method = InteractionMethod.HitLeft }.MakeContext(builder.Player)));
        }

        [Fact]
        public async Task TestHammersStrikesEachBlockTypeMarkedConstructed()
        {
            using var run = WorldRun();
            var admin = GameplayRun.LoggedIn("Admin");
            admin.Position = new Vector3i(5, 11, 5);
            await run.Chat.ReceiveChatAsync(admin, "/Test Hammers");
            Assert.DoesNotContain(admin.Notifications, n => n.Text.ToString().Contains("failed"));
            // After the command, (5,11,7), the same spot the hammer test clears, is empty.
            Assert.IsType<EmptyBlock>(World.GetBlock(new Vector3i(5, 11, 7)));
            // Exactly one hammer item exists afterwards, and it has lost durability.
            Assert.True(Item.AllItems.OfType<HammerItem>().Single().Durability < 100);
        }

        [Fact]
        public async Task TestBowsSpawnsAHareOnWalkableGroundNearTheUser()
        {
            using var run = WorldRun();
            new EcoSim();
            new Eco.Simulation.Time.WorldTime();
            // The climate simulation is initialized with 0 before the command needs the world
            // layers.
            new Eco.Simulation.WorldLayers.WorldLayerManager().ClimateSim.Initialize(0);
            new Eco.Simulation.RouteProbing.RouteManager();
            // The route cache is built here, after the route manager is constructed and the world
            // is filled.
            Eco.Simulation.RouteProbing.RouteManager.InitRouteCache();
            EcoDef.Obj = new EcoDef();
            var dev = GameplayRun.LoggedIn("Admin");
            dev.Position = new Vector3i(16, 11, 16);
            await run.Chat.ReceiveChatAsync(dev, "/QA TestBows");
            var hare = Assert.Single(EcoSim.AnimalSim.All);
            Assert.Equal("Hare", hare.Species.Name);
            // The hare stands on y 11, directly on the grass top at y 10.
            Assert.Equal(11, (int)hare.Position.Y);
            // The hare is destroyed so the animal simulation holds no hare after this test.
            hare.Destroy();
        }

        [Fact]
        public async Task AxesAndChainsawFellTheTreesTheyAreSwungAt()
        {
            using var run = WorldRun();
            new EcoSim();
            EcoDef.Obj = new EcoDef();
            var birch = EcoDef.Obj.Species.OfType<PlantSpecies>().Single(s => s.Name == "Birch");
            var admin = GameplayRun.LoggedIn("Admin");
            admin.Position = new Vector3i(20, 11, 20);
            // The pre-placed birch stands four blocks along +x from the admin.
            var oldTree = EcoSim.PlantSim.SpawnPlant(birch, new Vector3i(24, 11, 20));

            await run.Chat.ReceiveChatAsync(admin, "/Test AxesAndChainsaw");
            Assert.True(oldTree.Dead);
            // A second plant at (20,11,22), two blocks along +z from the admin, is also expected
            // to be felled by the command.
            Assert.True(EcoSim.PlantSim.GetPlant(new Vector3i(20, 11, 22)).Dead);
            // Felling both trees yields 10 logs in total. Swinging costs the admin between 20 and
            // 40 calories.
            Assert.Equal(10, admin.Inventory.TotalNumberOfItems(typeof(LogItem)));
            Assert.InRange(admin.Stomach.Calories, Stomach.MaxCalories - 40, Stomach.MaxCalories - 20);
        }

        [Fact]
        public async Task ContractsSpawnPostsOneProposedContractPerClauseKindBesideFilledStoragesAndAFelledBirch()
        {
            using var run = WorldRun();
            new EcoSim();
            EcoDef.Obj = new EcoDef();
            var admin = GameplayRun.LoggedIn("Admin");
            admin.Position = new Vector3i(4, 11, 4);

            await run.Chat.ReceiveChatAsync(admin, "/Contracts Spawn");
            var other = TestUtils.GetOrCreateOtherUser(admin);
            // The counterpart user who creates the contracts is expected to hold a balance of
            // 100000 in the default currency.
            Assert.Equal(100000, CurrencyManager.DefaultCurrency.GetBalance(other));
            var board = WorldObjectManager.All.OfType<ContractBoardObject>().Single().GetComponent<ContractBoardComponent>();
            // Exactly one contract exists per creatable clause type, each with a single clause.
            Assert.Equal(typeof(ContractClause).CreatableTypes().OrderBy(t => t.Name), board.Contracts.Select(c => c.Clauses.Single().GetType()).OrderBy(t => t.Name));
            Assert.All(board.Contracts, c => Assert.True(c.Valid() && c.State == ProposableState.Drafter && c.Creator == other));
            // Only the custom and nested clause contracts need manual acceptance; every other
            // contract auto-accepts.
            Assert.Equal(new[] { nameof(ContractClauseCustom), nameof(ContractClauseNested) }, board.Contracts.Where(c => !c.AutoAccept).Select(c => c.Clauses[0].GetType().Name).OrderBy(n => n));
            // The nested clause wraps two custom clauses.
            Assert.Equal(2, board.Contracts.Select(c => c.Clauses[0]).OfType<ContractClauseNested>().Single().Clauses.OfType<ContractClauseCustom>().Count());
            Assert.All(WorldObjectManager.All.OfType<StockpileObject>(), pile => Assert.False(pile.GetComponent<PublicStorageComponent>().Storage.IsEmpty));
            // Six construction posts are expected next to the stockpiles, which must all hold
            // items.
            Assert.Equal(6, WorldObjectManager.All.OfType<ConstructionPostObject>().Count());
            Assert.Single(EcoSim.PlantSim.All, p => p.Species.Name == "Birch" && p.Dead);
        }

        [Fact]
        public async Task ContractsTestPaymentPostsThePaymentContractAndFailsWithoutAClientToTakeItOn()
        {
            using var run = WorldRun();
            var admin = GameplayRun.LoggedIn("Admin");
            admin.Position = new Vector3i(4, 11, 4);
            await run.Chat.ReceiveChatAsync(admin, "/Contracts Test bond");
            // An unknown test name gets exactly this one-line reply.
            Assert.Equal("No contract test found for bond.", admin.Notifications.Last().Text.ToString());

            await run.Chat.ReceiveChatAsync(admin, "/Contracts Test payment");
            var contract = Assert.Single(WorldObjectManager.All.OfType<ContractBoardObject>().Single().GetComponent<ContractBoardComponent>().Contracts);
            Assert.Equal(1000, ((ContractClausePayment)contract.Clauses.Single()).Payment);
            Assert.Equal(TestUtils.GetOrCreateOtherUser(admin), contract.Creator);
            // With no client connected, the contract is still posted, but the run fails when it
            // tries to move the contractor.
            Assert.Contains("Unable to move the contractor to a contract board", admin.Notifications.Last().Text.ToString());

            // Connecting a client and activating an Admin session lets the second run go further.
            var client = new NetworkServer().Connect();
            client.ActivateSession(new LoginSession { username = "Admin" });
            await run.Chat.ReceiveChatAsync(admin, "/Contracts Test payment");
            var board = WorldObjectManager.All.OfType<ContractBoardObject>().Single();
            // The run asks the client to interact with the board, passing the board's ID as the
            // first argument. This client only records RPCs, so the board UI never opens and the
            // run ends on the timeout notice.
            Assert.Contains(client.SentRPCs, call => call.Method == "IntegrationTests.IntegrationTestsManager.Interact" && (int)call.Args[0] == board.ID);
            Assert.Contains("Contract Board UI wasn't opened during timeout", admin.Notifications.Last().Text.ToString());
        }

        [Fact]
        public void ActorRPCsGiveTheActorANamePositionAndTool()
        {
            using var run = WorldRun();
            // The allowActors switch and the admin auth token are set before the plugin
            // initializes, which then registers the Actor chat command.
            CommandLine.SetCmdLine(new[] { "-allowActors" });
            UserManager.Config.APIAdminAuthToken = "actor-secret";
            new ActorsPlugin().Initialize(null);
            Assert.Contains(ServiceHolder<IChatManager>.Obj.GetAllCommands(), c => c.Name == "Actor");
            var server = new NetworkServer();

            var intruder = server.Connect();
            // An actor login with a wrong token leaves the connection closed.
            intruder.ReceiveRPC("AuthorizeActor", new LoginSession { username = "bot", auth_token = "wrong", auth_token_type = "actor" }, "1");
            Assert.False(intruder.Connected);

            var client = server.Connect();
            client.ReceiveRPC("AuthorizeActor", new LoginSession { username = "bot", auth_token = "actor-secret", auth_token_type = "actor" }, "1");
            // The actor's username is formed from the login name and the second argument: "bot"
            // and "1" give "bot-1". The server can then look the client up by that name.
            Assert.Contains(client.SentRPCs, call => call.Method == "SetUsername" && (string)call.Args[0] == "bot-1");
            Assert.Same(client, server.GetClient("bot-1"));
            var actor = client.Observer.User;
            Assert.True(actor.LoggedIn);

            client.ReceiveRPC("Actor_SetPosition", new Vector3i(7, 11, 8));
            Assert.Equal(new Vector3i(7, 11, 8), (Vector3i)actor.Position);
            // The nearest grass block to (7,11,8) is directly below it at (7,10,8).
            Assert.Equal(new Vector3i(7, 10, 8), client.ReceiveRPC("Actor_OccupyClosestBlock", new Vector3i(7, 11, 8), "GrassBlock"));
            // The same request again returns the neighbour (8,10,8), because the first block is
            // now occupied.
            Assert.Equal(new Vector3i(8, 10, 8), client.ReceiveRPC("Actor_OccupyClosestBlock", new Vector3i(7, 11, 8), "GrassBlock"));

            // The property tool is given to the actor and selected on the toolbar, and the actor
            // holds exactly one.
            var tool = (ToolItem)client.ReceiveRPC("Actor_SelectOrGiveTool", typeof(PropertyToolItem));
            Assert.Same(tool, actor.Inventory.Toolbar.SelectedItem);
            Assert.Equal(1, actor.Inventory.TotalNumberOfItems(typeof(PropertyToolItem)));
        }
    }
}
