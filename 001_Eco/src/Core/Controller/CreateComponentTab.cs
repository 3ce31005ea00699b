using Eco.Shared.View;

namespace Eco.Core.Controller;

/// <summary>Displays component as a creation tab.</summary>
public class CreateComponentTab : ViewClassAttribute
{
    /// <summary>Creates a component that shows up in a tab in the creation tab panel.</summary>
    /// <param name="tabName">Optional tab name.</param>
    /// <param name="activeWhenDisabled">Select when disabled. This will disable the creation view.</param>
    public CreateComponentTab(string tabName = null, bool activeWhenDisabled = false)
    {
        // The optional tab name is kept as IconName and stays null when none is given.
        IconName = tabName;
        this.activeWhenDisabled = activeWhenDisabled;
    }
    /// <summary>Name of the tab in localized string form.</summary>
    public string      IconName;

    private bool activeWhenDisabled;

    /// <summary>
    /// When activeWhenDisabled is set the flags also carry EnabledOnlyWhenDisabled; otherwise only
    /// CreateTabComponent is set.
    /// </summary>
    public override ViewClassFlags Flags => ViewClassFlags.CreateTabComponent |
                                            (activeWhenDisabled ? ViewClassFlags.EnabledOnlyWhenDisabled : 0);
}
