using System;

namespace Eco.Shared.View
{
    /// <summary>Who may call or see a member marked with a <see cref="ViewSelectorAttribute"/>.</summary>
    [Flags]
    public enum ViewSelectorFlags
    {
        None = 0,

        /// <summary>Those with government access.</summary>
        Government = 1,

        /// <summary>Only tax destinations are offered.</summary>
        TaxDestination = 2,
    }
}
