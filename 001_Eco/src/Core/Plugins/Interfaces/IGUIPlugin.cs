namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin that gets a page of its own in the server window.</summary>
    public interface IGUIPlugin
    {
    }
}
