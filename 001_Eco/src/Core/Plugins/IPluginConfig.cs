namespace Eco.Core.Plugins
{
    /// <summary>A plugin's settings as a whole, kept in a file under Configs/.</summary>
    public interface IPluginConfig
    {
        string Name { get; }
        object ConfigObj { get; }
        void Save();
    }
}
