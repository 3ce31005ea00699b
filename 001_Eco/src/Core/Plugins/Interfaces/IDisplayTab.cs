namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A read-only text tab in the server window, refreshed while it is visible.</summary>
    public interface IDisplayTab
    {
        /// <summary>The text to show, or null to keep the current one.</summary>
        string GetDisplayText();
    }
}
