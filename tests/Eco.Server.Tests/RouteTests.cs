/*
 * Covers the block world's wrapped coordinates and top-block cache in process, then the route
 * cache persistence of a generated world across two server runs. The wrapping test uses a 10×8×10
 * world: x and z wrap modulo 10, and y must stay in 0..7. The restart test saves RouteProbing.json
 * on exit and checks that a second start with the same start info logs no errors and keeps the
 * same grid size.
 */
using Eco.Shared.Math;
using Eco.World.Blocks;
using Newtonsoft.Json.Linq;
using Xunit;
using BlockWorld = Eco.World.World;

namespace Eco.Server.Tests
{
    public class RouteTests
    {
        /// <summary>The block types, set up once for the test process (a second set-up throws); other in-process tests meet this world.</summary>
        internal static readonly Lazy<bool> blockTypes = new Lazy<bool>(() => { Eco.World.Block.Initialize(); return true; });

        [Fact]
        public void PositionsWrapInXZStayInsideTheHeightAndTheTopCacheFollowsBlockChanges()
        {
            // The block types are set up only on first use of the Lazy; RouteTests and other tests
            // in this process share that one set-up.
            _ = blockTypes.Value;
            BlockWorld.Initialize(new Vector3i(10, 8, 10));
            // (-1,3,12) wraps to x 9 and z 2, while y 3 is within the height of 8.
            Assert.True(WorldPosition3i.TryCreate(new Vector3i(-1, 3, 12), out var pos));
            Assert.Equal(WorldPosition3i.FromWrapped(9, 3, 2), pos);
            // Adding 5 to y 3 gives 8, one past the top layer 7, so the step fails.
            Assert.False(pos.TryAddY(5, out _));
            Assert.False(new Vector3i(0, 8, 0).WorldPosition3iOrInvalid().IsValid);
            // Going from (9,3,1) to (0,3,0) is +1 in x across the wrap and -1 in z.
            Assert.Equal(new Vector3i(1, 0, -1), WorldPosition3i.FromWrapped(0, 3, 0).WrappedDifference(WorldPosition3i.FromWrapped(9, 3, 1)));
            pos.XZFullNeighbors(out var n, out _, out var e, out _, out _, out _, out _, out _);
            // North is z+1 (9,3,3). East is x+1, which wraps from 9 to 0.
            Assert.Equal(WorldPosition3i.FromWrapped(9, 3, 3), n);
            Assert.Equal(WorldPosition3i.FromWrapped(0, 3, 2), e);

            var changed = new List<Vector3i>();
            BlockWorld.OnBlockChanged.Add(p => changed.Add(p));
            // This position wraps to (9,2,2), which is what the change listener records first.
            BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(-1, 2, 12));
            BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(9, 5, 2));
            // With stone at y 2 and y 5 in column (9,2), the cache holds the higher one, 5.
            // Clearing y 5 drops it back to 2.
            Assert.Equal(5, BlockWorld.MaxYCache[pos]);
            BlockWorld.SetBlock(typeof(EmptyBlock), new Vector3i(9, 5, 2));
            Assert.Equal(2, BlockWorld.MaxYCache[pos]);
            // A column with no blocks reports -1.
            Assert.Equal(-1, BlockWorld.MaxYCache[0, 0]);
            Assert.Equal(new Vector3i(9, 2, 2), changed[0]);
        }

        [Fact]
        public void TheRouteCacheOfTheGeneratedWorldIsSavedAndUsedAfterARestart()
        {
            using var server = new ServerRun("");
            server.WaitFor("Initializing TimePlugin done");
            Thread.Sleep(2000);
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            // The saved cache needs over 100 grid entries and a non-empty region count. On
            // failure, the first 200 characters of the JSON appear in the message.
            var saved = JObject.Parse(File.ReadAllText(Path.Combine(server.Folder, "Storage", "RouteProbing.json")));
            Assert.True(saved["Grid"].Count() > 100, saved.ToString().Substring(0, 200));
            Assert.NotEmpty(saved["RegionCount"]);

            // The second run reuses the first run's start info and therefore its folder and saved
            // route cache.
            using var second = System.Diagnostics.Process.Start(server.Process.StartInfo);
            second.StandardInput.WriteLine("exit");
            var output = second.StandardOutput.ReadToEnd();
            Assert.True(second.WaitForExit(60000));
            Assert.Contains("0 errors and 0 warnings were logged", output);
            // The grid count after the restart equals the first run's count.
            Assert.Equal(saved["Grid"].Count(), JObject.Parse(File.ReadAllText(Path.Combine(server.Folder, "Storage", "RouteProbing.json")))["Grid"].Count());
        }
    }
}
