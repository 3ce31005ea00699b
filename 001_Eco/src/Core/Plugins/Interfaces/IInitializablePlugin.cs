namespace Eco.Core.Plugins.Interfaces
{
    using Eco.Core.Utils;

    /// <summary>A plugin that sets itself up when the server starts, in priority order.</summary>
    public interface IInitializablePlugin
    {
        void Initialize(TimedTask timer);
    }
}
