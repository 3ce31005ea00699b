namespace Eco.Core.Plugins
{
    using System.IO;
    using Newtonsoft.Json;

    /// <summary>
    /// Settings of type <typeparamref name="T"/> read from Configs/{name}.eco (JSON). A missing file
    /// is written with the defaults, so the owner can see and change them. What the file holds replaces
    /// the defaults, lists included.
    /// </summary>
    public class PluginConfig<T> : IPluginConfig where T : class, new()
    {
        public string Name { get; }
        public T Config { get; private set; }
        public object ConfigObj => this.Config;
        public string FilePath => Path.Combine("Configs", this.Name + ".eco");

        public PluginConfig(string name, bool updateListenersOnChange = true)
        {
            this.Name = name;
            this.Config = File.Exists(this.FilePath) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(this.FilePath), new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace }) ?? new T() : new T();
            if (!File.Exists(this.FilePath)) this.Save();
        }

        public void Save()
        {
            Directory.CreateDirectory("Configs");
            File.WriteAllText(this.FilePath, JsonConvert.SerializeObject(this.Config, Formatting.Indented));
        }
    }
}
