namespace Eco.Server.UI
{
    using System;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Server;
    using Eco.Shared;
    using Eco.Shared.Utils;
    using Eco.Shared.Time;
    using Eco.Shared.Validation;
    using Eco.World;
    using Eco.WorldGenerator.UI;
    using Eco.Server.UI.Controls;
    using Eco.Server.UI.Utils;

    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;

    using System.Windows.Forms.DataVisualization.Charting;
    using StrangeCloud.Service.Client;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public partial class ServerMainForm : Form
    {
        private readonly List<PluginCategoryPage> pluginCategoryPages = new List<PluginCategoryPage>();
        private readonly Dictionary<int, PluginCategoryPage> tabToCategory = new Dictionary<int, PluginCategoryPage>();
        private readonly Dictionary<IEditablePlugin, Action<object, string>> configUpdateHandlers = new Dictionary<IEditablePlugin, Action<object, string>>();
        private readonly System.Windows.Forms.Timer displayTimer = new System.Windows.Forms.Timer();
        private readonly System.Windows.Forms.Timer graphTimer = new System.Windows.Forms.Timer();
        private readonly System.Windows.Forms.Timer graphQueryTimer = new System.Windows.Forms.Timer();
        private bool setup = false;

        public ServerMainForm()
        {
            this.InitializeComponent();
            this.displayTimer.Interval = 1000;
            this.graphTimer.Interval = 100;
            this.graphQueryTimer.Interval = 100;

            this.displayTimer.Start();
            this.graphTimer.Start();
            this.graphQueryTimer.Start();
        }

        private void ServerMainForm_Load(object sender, EventArgs e)
        {
            this.TrySetup();
        }

        private void ServerMainForm_Resize(object sender, EventArgs e)
        {
            this.TrySetup();
        }

        private void ServerMainForm_Closing(object sender, EventArgs e)
        {
            this.displayTimer.Stop();
            this.graphTimer.Stop();
            this.graphQueryTimer.Stop();

            this.configUpdateHandlers.ForEach(entry => entry.Key.ParamChanged.Remove(entry.Value));
        }

        private void ServerMainForm_Disposed(object sender, EventArgs e)
        {
            this.displayTimer?.Dispose();
            this.graphTimer?.Dispose();
            this.graphQueryTimer?.Dispose();
        }

        private void TrySetup()
        {
            if (this.setup)
                return;

            if (!this.Size.IsEmpty && this.WindowState != FormWindowState.Minimized)
            {
                this.RefreshPluginTabs();
                this.RefreshMenuItems();
                this.Text = Localizer.Do($"Eco Server {EcoVersion.Version},").AppendNL(StrangeCloudInterface.Authenticated ? Localizer.Do($"Logged in as {StrangeCloudInterface.StrangeUser?.Username}") : Localizer.DoStr("Running in offline mode"));
                this.pluginCategoriesControl.Selected += this.RefreshPropertyGrids;
                this.setup = true;
            }
        }

        private void RefreshPropertyGrids(object? sender, TabControlEventArgs e)
        {
            foreach (var tab in e.TabPage.Controls)
            {
                if (tab is TerrainEditorContainer container)
                {
                    container.Refresh();
                }

                if (tab is PropertyGrid grid)
                {
                    grid.Refresh();
                }
            }
        }

        private PluginCategoryPage GetPluginCategory(string categoryName)
        {
            var existing = this.pluginCategoryPages.Where(x => x.CategoryName == categoryName);
            if (existing.Any())
            {
                return existing.First();
            }

            var newPage = new PluginCategoryPage(categoryName);
            this.tabToCategory.Add(this.pluginCategoriesControl.Controls.Count, newPage);
            this.pluginCategoryPages.Add(newPage);
            this.pluginCategoriesControl.TabPages.Add(newPage.CategoryPage);
            if (categoryName == "Overview")
            {
                this.pluginCategoriesControl.SelectedTab = newPage.CategoryPage;
            }

            return newPage;
        }

        private void RefreshPluginTabs()
        {
            this.pluginCategoriesControl.TabPages.Clear();

            Singleton<PluginManager>.Obj.OrderedForEach(plugin =>
            {
                if (plugin is not IGUIPlugin)
                    return;

                var category = plugin.GetCategory();

                var page = this.GetPluginCategory(category);
                var newPage = page.CreatePluginOption(plugin);

                var displays = new EcoTabControl();
                displays.Dock = DockStyle.Fill;
                displays.Selected += this.RefreshPropertyGrids;

                newPage.Controls.Add(displays);

                if (plugin is IEditablePlugin)
                {
                    this.BuildEditor(plugin, displays);
                }

                if (plugin is IHasDisplayTabs hasDisplays)
                {
                    foreach (var display in hasDisplays.DisplayTabs)
                    {
                        this.BuildDisplay(page, newPage, displays, display);
                    }
                }

                if (plugin is IGraphPlugin)
                {
                    this.BuildGraph(plugin, newPage, displays);
                }

                if (plugin is ICustomUIPlugin)
                {
                    var customUIPlugin = plugin as ICustomUIPlugin;
                    var tabPage = new EcoTabPage(customUIPlugin.GetCustomUIName());

                    var customUI = customUIPlugin.GetCustomUIControl();
                    tabPage.Controls.Add(customUI as System.Windows.Forms.Control);

                    displays.TabPages.Add(tabPage);

                    if (customUI is ITabPage)
                    {
                        tabPage.Enter += (object? sender, EventArgs eventArgs) => (customUI as ITabPage).OnEnter();
                        tabPage.Leave += (object? sender, EventArgs eventArgs) => (customUI as ITabPage).OnLeave();
                    }
                }
            });
        }

        private void BuildEditor(IServerPlugin plugin, EcoTabControl displays)
        {
            var editable = plugin as IEditablePlugin;
            var newGrid = new PropertyGrid();
            newGrid.PropertySort = PropertySort.Categorized;
            newGrid.Dock = DockStyle.Fill;
            newGrid.AutoScaleMode = AutoScaleMode.Inherit;
            newGrid.SelectedObject = new LocalizedFilteredTypeDescriptor(editable.GetEditObject());

            Action<object, string> configUpdateHandler = (config, param) => newGrid.Invoke(new System.Action(() => newGrid.Refresh()));

            this.configUpdateHandlers.Add(editable, configUpdateHandler);
            editable.ParamChanged.Add(configUpdateHandler);

            if (plugin is IEditablePlugin editablePlugin)
            {
                newGrid.PropertyValueChanged += (object o, PropertyValueChangedEventArgs e) =>
                {
                    if (e.ChangedItem.PropertyDescriptor.Attributes.OfType<RangeAttribute>().FirstOrDefault() is RangeAttribute range)
                    {
                        float min = Convert.ToSingle(range.Minimum);
                        float max = Convert.ToSingle(range.Maximum);

                        float clamped = e.ChangedItem.Value switch
                        {
                            int iVal => Mathf.Clamp(iVal, (int)min, (int)max),
                            double dVal => Mathf.Clamp((float)dVal, (float)min, (float)max),
                            float fVal => Mathf.Clamp(fVal, min, max),
                            _ => (float)e.ChangedItem.Value
                        };

                        e.ChangedItem.PropertyDescriptor.SetValue(e.ChangedItem.Parent.Value ?? newGrid.SelectedObject, clamped);
                    }
                    else
                    {
                        if (!PropertyValidation.ValidateProperty(e.ChangedItem.Value, e.ChangedItem.PropertyDescriptor, out var message))
                        {
                            MessageBox.Show(Localizer.DoStr(message), Localizer.DoStr("Validation Error"));
                            e.ChangedItem.PropertyDescriptor.SetValue(e.ChangedItem.Parent.Value ?? newGrid.SelectedObject, e.OldValue);
                            return;
                        }
                    }

                    var propertyName = e.ChangedItem.PropertyDescriptor?.Name;
                    editablePlugin.OnEditObjectChanged(o, propertyName);
                    editablePlugin.ParamChanged.Invoke(o, propertyName);
                    newGrid.Refresh();
                };
            }

            var newPage = new EcoTabPage(Localizer.DoStr("Gameplay"));
            displays.TabPages.Add(newPage);
            newPage.Controls.Add(newGrid);
        }

        private void BuildDisplay(PluginCategoryPage categoryPage, EcoTabPage newPage, EcoTabControl displays, IDisplayTab displayTab, bool selected = false)
        {
            var page = new EcoTabPage(Localizer.DoStr(displayTab.GetDisplayTitle()));
            page.SetDoubleBuffered(true); // improve performance
            
            var displayText = new TextBox();
            displayText.SetDoubleBuffered(true); // improve performance 
            displayText.ReadOnly = true;
            displayText.ScrollBars = ScrollBars.Both;
            displayText.Multiline = true;
            displayText.WordWrap = false;
            displayText.Dock = DockStyle.Fill;
            displayText.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, displayText.Font.Size);
            page.Controls.Add(displayText);

            EventHandler updateEvent = (object sender, EventArgs args) => UpdateDisplayText(displayText, displayTab);

            EventHandler tabHandler = (object? obj, EventArgs args) =>
            {
                var tabSelected = displays.SelectedTab == page && pluginCategoriesControl.SelectedTab == categoryPage.CategoryPage && categoryPage.CategoryOptions.SelectedTab == newPage;
                displayTab.OnDisplayTabVisibilityChange(tabSelected);
                if (tabSelected) displayTimer.Tick += updateEvent;
                else displayTimer.Tick -= updateEvent;
            };

            displays.SelectedIndexChanged += tabHandler;
            categoryPage.CategoryOptions.SelectedIndexChanged += tabHandler;
            this.pluginCategoriesControl.SelectedIndexChanged += tabHandler;

            displays.TabPages.Add(page);

            if (selected)
                displays.SelectedTab = page;

            tabHandler.Invoke(null, null);
        }

        private static void UpdateDisplayText(TextBox displayText, IDisplayTab displayTab)
        {
            var displayData = displayTab.GetDisplayText();
            if (displayData != null)
            {
                NativeMethods.GetScrollPosition(displayText.Handle, out int horizontalScrollPos, out int verticalScrollPos);
                var selectionStart = displayText.SelectionStart;
                var selectionLength = displayText.SelectionLength;
                displayText.Text = displayData;
                displayText.SelectionStart = selectionStart;
                displayText.SelectionLength = selectionLength;
                NativeMethods.SetScrollPosition(displayText.Handle, horizontalScrollPos, verticalScrollPos);
            }
        }

        private void BuildGraph(IServerPlugin plugin, EcoTabPage newPage, EcoTabControl displays)
        {
            var graphPlugin = plugin as IGraphPlugin;
            var page = new EcoTabPage(Localizer.DoStr("Graphs"));
            displays.Controls.Add(page);

            var graphSeries = new Dictionary<Series, IGraphable>();
            int numGraphs = 0;
            this.graphTimer.Tick += (object graphObj, EventArgs graphArgs) =>
            {
                if (this.WindowState == FormWindowState.Minimized)
                    return;

                var graphs = graphPlugin.Graphs;
                if (graphs.Count() != numGraphs)
                {
                    numGraphs = graphs.Count();

                    page.Controls.Clear();

                    SplitContainer splitContainer = null;
                    int lastIndex = graphs.Count() - 1;
                    int graphIndex = 0;
                    foreach (var graph in graphs)
                    {
                        var chart = new Chart();
                        chart.Dock = DockStyle.Fill;
                        chart.BackHatchStyle = ChartHatchStyle.None;

                        chart.FormatNumber += DoFormat;

                        var area = chart.ChartAreas.Add("area");
                        area.AxisX.Title = "Time";
                        area.AxisX.LabelStyle.Enabled = true;
                        area.AxisX.MajorGrid.Enabled = false;
                        area.AxisY.Title = "Value";
                        area.AxisX.MajorTickMark.Enabled = true;
                        area.AxisY.MajorGrid.Enabled = false;
                        chart.Legends.Add("legend");

                        foreach (var graphable in graph.Series)
                        {
                            var series = chart.Series.Add(graphable.ToString());
                            series.ChartType = SeriesChartType.FastLine;
                            series.BorderWidth = 2;
                            graphSeries[series] = graphable;
                        }

                        EventHandler tickEvent = (object? obj, EventArgs args) =>
                        {
                            foreach (var currentSeries in graphSeries.Keys)
                            {
                                var seconds = TimeUtil.Seconds;
                                var graphable = graphSeries[currentSeries];
                                currentSeries.Points.AddXY(seconds, graphable.Value);

                                if (currentSeries.Points.Count > 100) // store at max 100 points (about 10 seconds)
                                    currentSeries.Points.RemoveAt(0);
                            }

                            chart.ResetAutoValues();
                        };

                        EventHandler tabHandler = (object? obj, EventArgs args) =>
                        {
                            if (this.pluginCategoriesControl.SelectedTab == newPage && displays.SelectedTab == page)
                                this.graphQueryTimer.Tick += tickEvent;
                            else
                                this.graphQueryTimer.Tick -= tickEvent;
                        };

                        displays.SelectedIndexChanged += tabHandler;
                        this.pluginCategoriesControl.SelectedIndexChanged += tabHandler;

                        if (lastIndex == 0)
                        {
                            page.Controls.Add(chart);
                        }
                        else
                        {
                            if (splitContainer == null)
                            {
                                splitContainer = new SplitContainer();
                                splitContainer.Dock = DockStyle.Fill;
                                page.Controls.Add(splitContainer);

                                splitContainer.Panel1.Controls.Add(chart);
                            }
                            else
                            {
                                if (graphIndex != lastIndex)
                                {
                                    var newContainer = new SplitContainer();
                                    newContainer.Dock = DockStyle.Fill;
                                    splitContainer.Panel2.Controls.Add(newContainer);

                                    newContainer.Panel1.Controls.Add(chart);
                                    splitContainer = newContainer;
                                }
                                else
                                {
                                    splitContainer.Panel2.Controls.Add(chart);
                                }
                            }
                        }

                        graphIndex++;
                    }
                }
            };
        }

        private delegate void SetTextCallback(string text, TextBox box);

        private void SetText(string text, TextBox box)
        {
            box.Text = text;
        }

        private void DoFormat(object sender, System.Windows.Forms.DataVisualization.Charting.FormatNumberEventArgs e)
        {
            if (e.ValueType == ChartValueType.Double)
            {
                e.LocalizedValue = e.Value.ToString("F2");
            }
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var index = this.pluginCategoriesControl.SelectedIndex;
            var selected = this.tabToCategory[index];
            (selected.ActiveServerPlugin as IConfigurablePlugin).SaveConfig();
        }

        private async void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "Eco file (*.eco)|*.eco", DefaultExt = ".eco" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var index = this.pluginCategoriesControl.SelectedIndex;
                var selected = this.tabToCategory[index];
                await (selected.ActiveServerPlugin as IConfigurablePlugin).SaveConfigAsAsync(dialog.FileName);
            }
        }

        private async void LoadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Eco file (*.eco)|*.eco", DefaultExt = ".eco" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var index = pluginCategoriesControl.SelectedIndex;
                var selected = tabToCategory[index];
                await (selected.ActiveServerPlugin as IConfigurablePlugin).LoadConfigAsync(dialog.FileName);
            }
        }

        private void FIleToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            var index = this.pluginCategoriesControl.SelectedIndex;
            var selected = this.tabToCategory[index];
            var plugin = selected.ActiveServerPlugin;
            var promissory = plugin is IConfigurablePlugin;
            this.openToolStripMenuItem.Enabled = promissory;
            this.saveAsToolStripMenuItem.Enabled = promissory;
            this.saveToolStripMenuItem.Enabled = promissory;
        }

        private void RefreshMenuItems()
        {
            Singleton<PluginManager>.Obj.ForEach(plugin =>
            {
                if (plugin is ICommandablePlugin)
                {
                    var menuItem = new EcoToolStripMenuItem(plugin.ToString());
                    menuItem.Font = this.Font;

                    var menus = new Dictionary<string, Action>();
                    (plugin as ICommandablePlugin).GetCommands(menus);

                    foreach (var map in menus)
                    {
                        var itemOpt1 = menuItem.DropDownItems.Add(map.Key);
                        itemOpt1.Click += (object e, EventArgs o) => map.Value.Invoke();
                    }

                    this.windowMenuStrip.Items.Add(menuItem);
                }
            });
        }

        private async void ForgetLoginDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var result = await StrangeCloudLogin.ForgetCredentialsAsync().TryAndCatchError();
            if (result.IsSet())
            {
                MessageBox.Show("Failed to forget login details. Error: " + result);
            }
            else
            {
                MessageBox.Show("Login details forgotten. Please restart the server to login again.");
            }
        }
    }
}
