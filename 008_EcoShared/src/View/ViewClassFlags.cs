using System;

namespace Eco.Shared.View
{
    /// <summary>How a view class is shown on clients.</summary>
    [Flags]
    public enum ViewClassFlags
    {
        None = 0,

        /// <summary>Shown as a tab in the creation tab panel.</summary>
        CreateTabComponent = 1,

        /// <summary>Enabled only while its owner is disabled.</summary>
        EnabledOnlyWhenDisabled = 2,
    }
}
