namespace Eco.Core.Plugins.Interfaces
{
    using System.IO;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    /// <summary>Saving and loading of a <see cref="IConfigurablePlugin"/>'s settings.</summary>
    public static class ConfigurablePluginExtensions
    {
        /// <summary>Writes the settings to their own file under Configs/.</summary>
        public static void SaveConfig(this IConfigurablePlugin plugin) => plugin.PluginConfig.Save();

        /// <summary>Writes the settings as JSON to <paramref name="path"/>.</summary>
        public static Task SaveConfigAsAsync(this IConfigurablePlugin plugin, string path) =>
            Task.Run(() => File.WriteAllText(path, JsonConvert.SerializeObject(plugin.PluginConfig.ConfigObj, Formatting.Indented)));

        /// <summary>Reads settings from <paramref name="path"/> into the plugin's settings, saves them and tells the listeners.</summary>
        public static async Task LoadConfigAsync(this IConfigurablePlugin plugin, string path)
        {
            var json = await Task.Run(() => File.ReadAllText(path));
            JsonConvert.PopulateObject(json, plugin.PluginConfig.ConfigObj, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            plugin.PluginConfig.Save();
            plugin.ParamChanged?.Invoke(plugin.PluginConfig.ConfigObj, null);
        }
    }
}
