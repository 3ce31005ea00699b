namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin with a status text to show.</summary>
    public interface IDisplayablePlugin
    {
        /// <summary>The text to show.</summary>
        string GetDisplayText();
    }
}
