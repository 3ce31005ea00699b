/*
 * Writes save files in an older layout: a ClimateSim.json record, and a dictionary whose entry
 * names the class Eco.Simulation.ClimateSim. It loads both as ClimateState, then saves and loads
 * again to check that the rewritten storage no longer counts as older.
 */
using Eco.Core.Plugins;
using Eco.Core.Serialization;
using Eco.Simulation;
using Xunit;

namespace Eco.Core.Tests
{
    public class MigrationTests
    {
        [Fact]
        public void AnOldSavesClimateRecordAndClassNameLoadUnderTheirNewNamesAndTheNextSaveIsReadWithoutMigrations()
        {
            var folder = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, StorageManager.StorageFolder));
            // Written under the literal "Storage", which must match the
            // StorageManager.StorageFolder used just above.
            File.WriteAllText(Path.Combine(folder, "Storage", "ClimateSim.json"), "{ \"SeaLevel\": 7.0 }");
            File.WriteAllText(Path.Combine(folder, "Storage", "Climates.json"), "{ \"Old\": { \"$type\": \"Eco.Simulation.ClimateSim, Eco.Simulation\", \"SeaLevel\": 9.0 } }");
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                _ = typeof(ClimateState);
                new StorageManager();
                Assert.True(EcoSerializer.IsOlderVersion(11.010701));
                var sim = new ClimateSim();
                sim.Initialize(12);
                var climate = sim.State;
                Assert.Equal(7, climate.SeaLevel);
                Assert.Equal(9, Assert.IsType<ClimateState>(StorageManager.LoadOrCreate<Dictionary<string, object>>("Climates")["Old"]).SeaLevel);

                climate.SeaLevel = 8;
                StorageManager.Obj.MarkDirty(climate);
                // Wait blocks until the flush has finished, so the next StorageManager is created
                // only afterwards.
                StorageManager.UnlockSaveAndFlushAsync().Wait();
                new StorageManager();
                Assert.False(EcoSerializer.IsOlderVersion(11.010701));
                Assert.Equal(8, StorageManager.LoadOrCreate<ClimateState>(ClimateSim.StorageKey).SeaLevel);
                // The dictionary entry must still load as ClimateState with its old value of 9.
                Assert.Equal(9, Assert.IsType<ClimateState>(StorageManager.LoadOrCreate<Dictionary<string, object>>("Climates")["Old"]).SeaLevel);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                // The folder is removed in finally, after the directory has been restored.
                Directory.Delete(folder, true);
            }
        }
    }
}
