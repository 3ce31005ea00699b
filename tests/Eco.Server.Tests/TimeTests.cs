/*
 * Checks that world time lasts in Storage/Time.json, both across a clean exit and restart and
 * through the periodic save when the server is killed.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Server.Tests
{
    public class TimeTests
    {
        [Fact]
        public void WorldTimeIsSavedAndARestartContinuesIt()
        {
            using var server = new ServerRun("");
            server.WaitFor("Initializing TimePlugin done");
            // Two seconds of running should save a StoredSeconds of at least 2.
            Thread.Sleep(2000);
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            var saved = Path.Combine(server.Folder, "Storage", "Time.json");
            var first = JObject.Parse(File.ReadAllText(saved)).Value<double>("StoredSeconds");
            Assert.True(first >= 2, $"first run saved {first}");

            // Reusing StartInfo runs again in the same folder with the same args and redirects;
            // stdout is read to the end so a full pipe cannot stall the process.
            using var second = System.Diagnostics.Process.Start(server.Process.StartInfo);
            second.StandardInput.WriteLine("exit");
            second.StandardOutput.ReadToEnd();
            Assert.True(second.WaitForExit(60000));
            Assert.True(JObject.Parse(File.ReadAllText(saved)).Value<double>("StoredSeconds") > first);
        }

        [Fact]
        public void TheWorldIsSavedEverySaveFrequencySecondsSoAKilledServerKeepsItsTime()
        {
            // A SaveFrequency of 1 is written to Storage.eco before the process starts.
            using var server = new ServerRun("", prepare: folder => File.WriteAllText(Path.Combine(folder, "Configs", "Storage.eco"), "{ \"SaveFrequency\": 1 }"));
            server.WaitFor("Backup saved to");
            Thread.Sleep(4000);
            server.Process.Kill();
            server.Process.WaitForExit();
            double Saved(string folder) => JObject.Parse(File.ReadAllText(Path.Combine(folder, "Time.json"))).Value<double>("StoredSeconds");
            // Single needs exactly one backup folder, the one made at start; after 4 seconds of
            // one-second saves, Storage must be at least 2 seconds ahead of it.
            var atStart = Saved(Directory.GetDirectories(Path.Combine(server.Folder, "Backup")).Single());
            Assert.True(Saved(Path.Combine(server.Folder, "Storage")) >= atStart + 2, $"saved at start {atStart}");
        }
    }
}
