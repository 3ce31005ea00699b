/*
 * Exercises route probing over a small block world: the walkable-ground cache (built in the
 * background by the plugin or directly by InitRouteCache), A* searches and the routes made from
 * them, the flow map toward the sea, animal routes, and a save during a cache build. The
 * constructor gives each test a fresh temporary working folder and a 30 x 30 stone floor, and
 * Dispose restores the previous folder. Tests that need other ground reshape the world before
 * building the cache.
 */
using System.Numerics;
using Eco.Core.Plugins;
using Eco.Shared.Math;
using Eco.Shared.Pathing;
using Eco.Simulation;
using Eco.Simulation.Agents.AI;
using Eco.Simulation.WorldLayers;
using Eco.Simulation.RouteProbing;
using Eco.World;
using Eco.World.Blocks;
using Xunit;
using BlockWorld = Eco.World.World;

namespace Eco.Core.Tests
{
    public class RouteProbingTests : IDisposable
    {
        readonly string previousFolder = Environment.CurrentDirectory;
        readonly string folder = Path.Combine(Path.GetTempPath(), "eco-route-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The managers are created for their construction alone; later code reaches
        /// StorageManager, RouteManager and WorldLayerManager through their static Obj.
        /// </summary>
        public RouteProbingTests()
        {
            Directory.CreateDirectory(this.folder);
            Environment.CurrentDirectory = this.folder;
            new StorageManager();
            new EcoSim();
            new WorldLayerManager().ClimateSim.Initialize(0);
            BlockTypes.Ensure();
            // Flat stone ground with its top at y = 1.
            BlockWorld.Initialize(new Vector3i(30, 8, 30));
            for (var x = 0; x < 30; x++)
                for (var z = 0; z < 30; z++)
                    for (var y = 0; y <= 1; y++)
                        BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(x, y, z));
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = this.previousFolder;
            // A folder that cannot be deleted is left behind rather than failing the test.
            try { Directory.Delete(this.folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Grid is null until a cache exists, and comparing with true turns that null into false.
        /// </summary>
        static bool Cached(int x, int y, int z) => RouteManager.Obj.Grid?.Keys.Contains(WorldPosition3i.FromWrapped(x, y, z)) == true;

        /// <summary>
        /// Polls up to 100 times at 100 ms, about ten seconds, for the plugin's background work. It
        /// then asserts the condition once more, so a timeout fails the test.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition());
        }

        [Fact]
        public void TheCacheHoldsTheWalkableGroundFollowsPlacedAndRemovedBlocksAndReScanRebuildsIt()
        {
            var plugin = new RouteProbingPlugin();
            plugin.Run();
            try
            {
                // 30 x 30 columns, each with one walkable top cell at y = 1, give 900 entries.
                WaitFor(() => RouteManager.Obj.Grid?.Count == 900);
                Assert.All(RouteManager.Obj.Grid.Keys, pos => Assert.Equal(1, pos.Y));
                Assert.Equal("900 Walkable Blocks, 1 Large Regions", plugin.GetStatus());

                // A block on top moves that column's walkable cell from y = 1 to y = 2, so the
                // count stays 900; removing the block moves it back.
                BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(5, 2, 5));
                WaitFor(() => Cached(5, 2, 5) && !Cached(5, 1, 5));
                Assert.Equal(900, RouteManager.Obj.Grid.Count);
                BlockWorld.SetBlock(typeof(EmptyBlock), new Vector3i(5, 2, 5));
                WaitFor(() => !Cached(5, 2, 5) && Cached(5, 1, 5));

                var commands = new Dictionary<string, Action>();
                plugin.GetCommands(commands);
                // Removing this block leaves (8, 0, 8) as the column's top. After the Re-Scan
                // command, the rebuilt cache again holds 900 cells, with that column at y = 0.
                BlockWorld.SetBlock(typeof(EmptyBlock), new Vector3i(8, 1, 8));
                commands["Re-Scan"]();
                WaitFor(() => RouteManager.Obj.Grid?.Count == 900 && Cached(8, 0, 8) && !Cached(8, 1, 8));
            }
            finally { plugin.ShutdownAsync().Wait(); }
        }

        [Fact]
        public void AStarReturnsARouteOverWalkableCellsAndNoneToGroundItCannotReach()
        {
            // A wall four blocks high encloses the ground from (21, 21) to (25, 25).
            for (var i = 20; i <= 26; i++)
                for (var y = 2; y <= 5; y++)
                    foreach (var pos in new[] { new Vector3i(i, y, 20), new Vector3i(i, y, 26), new Vector3i(20, y, i), new Vector3i(26, y, i) })
                        BlockWorld.SetBlock(typeof(StoneBlock), pos);
            // The cache is built directly, without the plugin, after the wall is placed, so the
            // wall's tops count as ground.
            new RouteManager();
            RouteManager.InitRouteCache();

            var start = WorldPosition3i.FromWrapped(2, 1, 3);
            var goal = WorldPosition3i.FromWrapped(12, 1, 9);
            var search = new AStarSearch(Vector3.UnitX, start, goal);
            Assert.Equal(SearchStatus.PathFound, search.Status);
            Assert.Equal(start, search.GroundPath.First());
            Assert.Equal(goal, search.GroundPath.Last());
            Assert.All(search.GroundPath, pos => Assert.True(RouteManager.WorldBlockIsWalkable(pos)));
            // Every step between consecutive path cells, measured with wrapping, moves at most one
            // block in x and z and none in y, since the floor is flat.
            Assert.All(search.GroundPath.Zip(search.GroundPath.Skip(1), (a, b) => b.WrappedDifference(a)), step => Assert.True(System.Math.Abs(step.x) <= 1 && System.Math.Abs(step.z) <= 1 && step.y == 0));

            var traversal = new TraversalData { Speed = 2, RunningSpeed = 4, WanderingSpeed = 1, RotationSpeed = 180, IsWander = true };
            // Route positions lie one block above their ground cells, so the goal (12, 1, 9) ends
            // the route at (12, 2, 9). The travel time can be no shorter than the straight
            // distance at Speed 2.
            var route = RouteFactory.Create(traversal, Vector3.UnitX, search.LineOfSightSmoothGroundPosition(start));
            Assert.True(route.IsValid);
            Assert.Equal(new Vector3(12, 2, 9), route.Segments.Last().EndPos);
            Assert.True(route.TravelTime() >= WorldPosition3i.Distance(start, goal) / traversal.Speed);

            // (23, 1, 23) lies inside the wall, so no path is found and GroundPath is empty.
            var enclosed = new AStarSearch(Vector3.UnitX, start, WorldPosition3i.FromWrapped(23, 1, 23));
            Assert.NotEqual(SearchStatus.PathFound, enclosed.Status);
            Assert.Empty(enclosed.GroundPath);
        }

        [Fact]
        public void TheFlowMapLeadsLandTowardTheSea()
        {
            // Land with its top at y = 7; a sea of 300 columns (x < 10) over ground at y = 3, its water up to y = 6.
            BlockWorld.Initialize(new Vector3i(30, 12, 30));
            for (var x = 0; x < 30; x++)
                for (var z = 0; z < 30; z++)
                    for (var y = 0; y <= 6; y++)
                        BlockWorld.SetBlock(x < 10 && y > 3 ? typeof(WaterBlock) : typeof(StoneBlock), new Vector3i(x, y, z));
            for (var x = 10; x < 30; x++)
                for (var z = 0; z < 30; z++)
                    BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(x, 7, z));
            // A sea level of 6 matches the top water block.
            WorldLayerManager.Obj.ClimateSim.State.SeaLevel = 6;
            new RouteManager();
            RouteManager.InitRouteCache();

            // From every column the map's waypoints lead to the sea's surface: flat land to the nearest shore (x wraps: 29
            // lies next to 0), the shore one step down to the water.
            var map = FlowMapper.Generate();
            // Follows each column's chain of waypoints for at most 30 steps until it reaches a
            // position with water, which must be the surface at y = 6.
            Assert.All(WorldPosition3i.WorldXZIter(), column =>
            {
                var pos = map[column];
                for (var i = 0; i < 30 && BlockWorld.MaxWaterHeight[pos] == 0; i++) pos = map[pos];
                Assert.True(pos.Y == 6 && BlockWorld.MaxWaterHeight[pos] == 6, $"{column}: {pos}");
            });
            Assert.Equal(WorldPosition3i.FromWrapped(5, 6, 15), map[WorldPosition3i.FromWrapped(5, 0, 15)]);
            // From x = 13 the shore at x = 10 is 3 away. From x = 22 it is 12 to x = 10 but only 7
            // to x = 29, which wraps next to the sea at x = 0, so that waypoint goes to 29.
            Assert.Equal(10, map[WorldPosition3i.FromWrapped(13, 7, 15)].X);
            Assert.Equal(29, map[WorldPosition3i.FromWrapped(22, 7, 15)].X);
        }

        [Fact]
        public void AnAnimalRouteRunsFromItsPositionToTheTargetAndNowhereWithoutGround()
        {
            // Clearing both ground blocks at (20, 20) leaves that column without ground, and it
            // serves as the unreachable target.
            for (var y = 0; y <= 1; y++) BlockWorld.SetBlock(typeof(EmptyBlock), new Vector3i(20, y, 20));
            new RouteManager();
            RouteManager.InitRouteCache();
            var traversal = new TraversalData { Speed = 2, RunningSpeed = 4, WanderingSpeed = 1, RotationSpeed = 180, IsWander = true };

            // The route starts at the animal's position and ends within 2 of the target. Each
            // segment ends one block above a walkable cell.
            var route = AIUtil.GetRouteFacingTarget(Vector3.UnitZ, new Vector3(3, 2, 3), new Vector3(15, 2, 11), traversal, 2);
            Assert.True(route.IsValid);
            Assert.Equal(new Vector3(3, 2, 3), route.Segments.First().EndPos);
            Assert.True(Vector3.Distance(new Vector3(15, 2, 11), route.Segments.Last().EndPos) <= 2);
            Assert.All(route.Segments, segment => Assert.True(RouteManager.WorldBlockIsWalkable(WorldPosition3i.FromWrapped((int)segment.EndPos.X, (int)segment.EndPos.Y - 1, (int)segment.EndPos.Z))));

            // With the target over the cleared column, the route is invalid.
            Assert.False(AIUtil.GetRouteFacingTarget(Vector3.UnitZ, new Vector3(3, 2, 3), new Vector3(20, 2, 20), traversal, 0).IsValid);
        }

        [Fact]
        public void ASaveWaitsForTheCacheBuildInProgress()
        {
            var manager = new RouteManager();
            // Marking the manager dirty makes the flush write it to RouteManager.json.
            StorageManager.Obj.MarkDirty(manager);
            Task save = null;
            // While the Modify callback runs, the save started inside it is still unfinished after
            // 300 ms. It completes only after the cache is built and the callback returns, and the
            // written file then holds region data.
            manager.Modify(_ =>
            {
                save = StorageManager.UnlockSaveAndFlushAsync();
                Assert.False(save.Wait(300));
                RouteManager.InitRouteCache();
            });
            save.Wait();
            Assert.Contains("\"RegionID\"", File.ReadAllText(Path.Combine(StorageManager.StorageFolder, "RouteManager.json")));
        }
    }
}
