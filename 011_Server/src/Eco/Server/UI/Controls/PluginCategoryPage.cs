namespace Eco.Server.UI.Controls
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;

    /// <summary>A top tab of the server window: one inner tab per plugin of the category.</summary>
    public class PluginCategoryPage
    {
        readonly Dictionary<TabPage, IServerPlugin> pagePlugins = new Dictionary<TabPage, IServerPlugin>();

        public string CategoryName { get; }
        public TabPage CategoryPage { get; }
        public TabControl CategoryOptions { get; } = new EcoTabControl { Dock = DockStyle.Fill };

        /// <summary>The plugin whose tab is selected in this category, if any.</summary>
        public IServerPlugin ActiveServerPlugin => this.CategoryOptions.SelectedTab is TabPage page && this.pagePlugins.TryGetValue(page, out var plugin) ? plugin : null;

        public PluginCategoryPage(string categoryName)
        {
            this.CategoryName = categoryName;
            this.CategoryPage = new EcoTabPage(Localizer.DoStr(categoryName));
            this.CategoryPage.Controls.Add(this.CategoryOptions);
        }

        /// <summary>Adds a tab for <paramref name="plugin"/> and returns it.</summary>
        public EcoTabPage CreatePluginOption(IServerPlugin plugin)
        {
            var page = new EcoTabPage(plugin.ToString());
            this.pagePlugins[page] = plugin;
            this.CategoryOptions.TabPages.Add(page);
            return page;
        }
    }
}
