namespace Eco.Core.Plugins.Interfaces
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;

    /// <summary>What display tabs and their owners lack: by default a plugin that is an <see cref="IDisplayTab"/> is its only tab.</summary>
    public static class DisplayTabExtensions
    {
        extension(IHasDisplayTabs plugin)
        {
            /// <summary>The tabs the plugin shows.</summary>
            public IEnumerable<IDisplayTab> DisplayTabs => plugin is IDisplayTab tab ? new[] { tab } : Enumerable.Empty<IDisplayTab>();
        }

        /// <summary>The tab's title.</summary>
        public static string GetDisplayTitle(this IDisplayTab tab) => Localizer.DoStr("Status");

        /// <summary>Tells the tab whether it is now shown; tabs without use for it ignore it.</summary>
        public static void OnDisplayTabVisibilityChange(this IDisplayTab tab, bool visible) { }
    }
}
