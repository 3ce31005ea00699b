/*
 * Runs the server with -runLocalization and checks the JSON it writes to
 * Localization/AssemblyLocalizedData.json. Each entry pairs a String with the Source it came from.
 * The test checks a chat command name, its help text, a localized type name and a localized
 * property name, and that an admin-only command name is absent.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Server.Tests
{
    public class LocalizationRunTests
    {
        [Fact]
        public void RunLocalizationWritesTheTextsOfTheEcoAssembliesAndStops()
        {
            using var server = new ServerRun("-runLocalization");
            Assert.Equal(0, server.WaitForExit(120));
            Assert.Contains("Assembly localization extraction was finished", server.Output);

            var entries = JArray.Parse(File.ReadAllText(Path.Combine(server.Folder, "Localization", "AssemblyLocalizedData.json")));
            // An entry matches only when its text is equal and its source starts with the given
            // prefix, so one text found in several places still counts.
            bool Has(string text, string source) => entries.Any(e => (string)e["String"] == text && ((string)e["Source"]).StartsWith(source));
            Assert.True(Has("help", "Eco.Gameplay.Systems.Messaging.Chat.Commands.GeneralCommands.Help"));     // chat command name
            Assert.True(Has("Lists the commands you may run.", "Eco.Gameplay."));                              // its help text
            Assert.True(Has("RPC Logger", "Eco.Simulation.RPCLog.RPCLogger"));                                  // [Localized] type name
            Assert.True(Has("Radius Range", "Eco.WorldGenerator.CraterSettings"));                              // [Localized] property name
            Assert.DoesNotContain(entries, e => (string)e["String"] == "give");                               // admin command: not extracted
        }
    }
}
