namespace Eco.Core.Plugins.Interfaces
{
    using System.Threading.Tasks;

    /// <summary>A plugin that stops its work when the server shuts down.</summary>
    public interface IShutdownablePlugin
    {
        Task ShutdownAsync();
    }
}
