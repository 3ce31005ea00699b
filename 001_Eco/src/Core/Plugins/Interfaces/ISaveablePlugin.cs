namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin that hands its data to storage when the server saves.</summary>
    public interface ISaveablePlugin
    {
        void SaveAll();
    }
}
