using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Server.Tests
{
    public class WorldLayerRunTests
    {
        /// <summary>With a one-second tick in the saved ecosystem definition, the running server ticks its world layers and saves their values; a restart takes them up again.</summary>
        [Fact]
        public void TheServerTicksTheWorldLayersAndSavesThem()
        {
            using var server = new ServerRun("", prepare: folder =>
            {
                Directory.CreateDirectory(Path.Combine(folder, "Storage"));
                File.WriteAllText(Path.Combine(folder, "Storage", "EcoDef.json"), "{ \"WorldLayerTickTime\": 1.0 }");
            });
            server.WaitFor("Initializing WorldLayerPlugin done");
            Thread.Sleep(3500);
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            var saved = JObject.Parse(File.ReadAllText(Path.Combine(server.Folder, "Storage", "WorldLayers.json")));
            var ticks = saved.Value<int>("Ticks");
            Assert.True(ticks >= 3, $"ticked {ticks} times");
            // The 32 x 32 world of the run folder's generator, at 2 blocks a cell.
            Assert.Equal(256, saved["Maps"]["ConstructedSpace"].Count());
            var def = JObject.Parse(File.ReadAllText(Path.Combine(server.Folder, "Storage", "EcoDef.json")));
            Assert.Equal("Temperature", def["WorldLayers"][1]["Name"].Value<string>());

            using var second = System.Diagnostics.Process.Start(server.Process.StartInfo);
            second.StandardInput.WriteLine("exit");
            second.StandardOutput.ReadToEnd();
            Assert.True(second.WaitForExit(60000));
            Assert.True(JObject.Parse(File.ReadAllText(Path.Combine(server.Folder, "Storage", "WorldLayers.json"))).Value<int>("Ticks") > ticks);
        }
    }
}
