namespace Eco.Shared.Localization
{
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;

    /// <summary>The texts to translate that were found in the server's assemblies, saved for translators.</summary>
    public static class AssemblyLocalizedData
    {
        /// <summary>The file the texts are saved to, relative to the run folder.</summary>
        public const string FilePath = "Localization/AssemblyLocalizedData.json";

        /// <summary>Writes the texts to <see cref="FilePath"/> as a JSON list, replacing the previous file.</summary>
        public static void Save(List<StringLocalizedData> strings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(strings, Formatting.Indented));
        }
    }
}
