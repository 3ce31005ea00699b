namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin that starts its own work once every plugin is initialized.</summary>
    public interface IThreadedPlugin
    {
        void Run();
    }
}
