/*
 * Declares nested types that carry each kind of localization attribute and runs the extractor with
 * a new temporary folder as the current directory. It then looks up the JSON entries written there
 * by their text and source type.
 */
using System.ComponentModel;
using Eco.Shared.Localization;
using Eco.Shared.Localization.ConstLocs;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eco.Core.Tests
{
    public class LocalizationExtractionTests
    {
        [Localized(true, true, "", true)]
        enum Terrain { RollingHill, [LocDisplayName("Tall Mountain")] Mountain }

        /// <summary>
        /// RemoveCamelCase should split "SaltWater" into "Salt Water"; the static readonly NotConst
        /// field must give no entry.
        /// </summary>
        [ConstLocalization(RemoveCamelCase = true)]
        static class Layers { public const string SaltWater = "SaltWater"; public static readonly string NotConst = "NotConst"; }

        class Settings
        {
            [DisplayName("Shown Name"), ContextComment(typeof(DisplayNameAttribute), "Label of the setting")]
            public int A { get; set; }
            /// <summary>
            /// Marked as not localized, so "Raw Name" must not be extracted.
            /// </summary>
            [NotLocalizedDisplayName("Raw Name")]
            public int B { get; set; }
        }

        [Fact]
        public void TextsOfTheLoadedEcoAssembliesAreExtractedByTheirRules()
        {
            var folder = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try { LocalizationAssemblyParser.Extract(); }
            finally { Environment.CurrentDirectory = previous; }

            var entries = JArray.Parse(File.ReadAllText(Path.Combine(folder, AssemblyLocalizedData.FilePath)));
            // Source holds Type.FullName, which for these nested types is the outer class name, a
            // plus sign and then their own name. SingleOrDefault throws when two entries match, so
            // a duplicate fails the test.
            JToken Find(string text, Type source) => entries.SingleOrDefault(e => (string)e["String"] == text && (string)e["Source"] == source.FullName);
            Assert.NotNull(Find("Rolling Hill", typeof(Terrain)));
            Assert.NotNull(Find("Tall Mountain", typeof(Terrain)));
            Assert.NotNull(Find("Rolling Hills", typeof(Terrain)));
            Assert.NotNull(Find("Salt Water", typeof(Layers)));
            Assert.Null(Find("Not Const", typeof(Layers)));
            Assert.Equal("Label of the setting", (string)Find("Shown Name", typeof(Settings))["Comment"]);
            Assert.Null(Find("Raw Name", typeof(Settings)));
        }
    }
}
