/*
 * Checks world generation from a heightmap. A first server start generates from a PNG's red
 * channel, a restart loads the saved world, and -generateDefault generates again. Unit checks
 * follow for how BitmapModule maps red values and what DebugModule reports.
 */
using System.Drawing;
using Eco.Shared.Math;
using Eco.World;
using Eco.WorldGenerator;
using Newtonsoft.Json;
using SharpNoise.Modules;
using Xunit;
using BlockWorld = Eco.World.World;

namespace Eco.Server.Tests
{
    public class WorldTests
    {
        /// <summary>
        /// Green and blue are 0; red must lie in 0 to 255, or Color.FromArgb throws.
        /// </summary>
        static Bitmap Image(int width, int height, Func<int, int, int> red)
        {
            var image = new Bitmap(width, height);
            for (var x = 0; x < width; x++)
                for (var y = 0; y < height; y++)
                    image.SetPixel(x, y, Color.FromArgb(red(x, y), 0, 0));
            return image;
        }

        static void Stop(ServerRun server)
        {
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
        }

        [Fact]
        public void FirstStartGeneratesFromTheHeightmapSecondLoadsGenerateDefaultRegenerates()
        {
            using var server = new ServerRun("");
            // A pixel's red is x*30+y*2, so the largest, at (7, 7), is 224 and stays in range.
            Image(8, 8, (x, y) => x * 30 + y * 2).Save(Path.Combine(server.Folder, "h.png"));
            File.WriteAllText(Path.Combine(server.Folder, "Configs", "WorldGenerator.eco"), "{ \"WorldSize\": 8, \"WorldHeight\": 16, \"WaterLevel\": 0, \"HeightmapImage\": \"h.png\" }");
            server.WaitFor("World generated");
            Stop(server);

            _ = RouteTests.blockTypes.Value;
            BlockWorld.Use(JsonConvert.DeserializeObject<WorldData>(File.ReadAllText(Path.Combine(server.Folder, "Storage", "WorldData.json"))));
            for (var x = 0; x < 8; x++)
                Assert.Equal(WorldGeneratorPlugin.HeightAt((x * 30 + 6) / 255f * 2 - 1, 16), BlockWorld.GetTopPos(new Vector2i(x, 3)).y);

            // The second and third starts run in the first one's folder.
            var info = server.Process.StartInfo;
            using var second = System.Diagnostics.Process.Start(info);
            // Stdout is read asynchronously before exit is written, so a full pipe cannot stall
            // the process.
            var output = second.StandardOutput.ReadToEndAsync();
            second.StandardInput.WriteLine("exit");
            Assert.True(second.WaitForExit(60000));
            Assert.Contains("Loaded world of 8 x 16 x 8 blocks", output.Result);
            Assert.DoesNotContain("Generating world", output.Result);

            // Appending to the same StartInfo gives the third run the earlier args plus the flag;
            // no exit is written to it, so it must end on its own within 60 seconds.
            info.Arguments += " -generateDefault";
            using var third = System.Diagnostics.Process.Start(info);
            Assert.True(third.WaitForExit(60000));
            Assert.Contains("World generated", third.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void BitmapModuleFollowsTheRedChannel()
        {
            var module = new BitmapModule();
            // Reds of 0, 85, 170 and 255 map to -1, -1/3, 1/3 and 1, sampled at x of 0, 0.25, 0.5
            // and 0.75.
            module.LoadFromBitmap(Image(4, 1, (x, _) => x * 85));
            for (var x = 0; x < 4; x++)
                Assert.Equal(x * 85 / 255f * 2 - 1, module.GetValue(x / 4.0, 0, 0), 5);
            // 1.25 gives the same value as 0.25, so sampling repeats with a period of 1.
            Assert.Equal(module.GetValue(0.25, 0, 0), module.GetValue(1.25, 0, 0));
        }

        [Fact]
        public void DebugModulePercentilesMatchItsSource()
        {
            var source = new BitmapModule();
            // 191 maps to 191/255*2-1, about 0.498, which rounds to 0.50 at the two decimals
            // asserted below; 242 maps to about 0.898.
            source.LoadFromBitmap(Image(2, 1, (x, _) => x == 0 ? 191 : 242));
            var debug = new DebugModule { Source = source };
            Assert.Equal(0.5f, debug.Percentile4, 2);
            Assert.Equal(0.5f, debug.Percentile8, 2);
            Assert.Equal(0f, debug.Percentile5);
        }
    }
}
