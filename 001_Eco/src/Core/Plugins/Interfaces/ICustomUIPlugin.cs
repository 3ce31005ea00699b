namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin bringing its own control for a tab of the server window.</summary>
    public interface ICustomUIPlugin
    {
        /// <summary>The tab's title.</summary>
        string GetCustomUIName();

        /// <summary>The control (a Windows Forms control) shown in the tab.</summary>
        object GetCustomUIControl();
    }
}
