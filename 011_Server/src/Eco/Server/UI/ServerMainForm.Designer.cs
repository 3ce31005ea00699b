namespace Eco.Server.UI
{
    using System;
    using Eco.Core;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Server;
    using Eco.Shared;
    using Eco.Shared.Utils;
    using Eco.Shared.Time;
    using Eco.Shared.Validation;
    using Eco.World;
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
                            double dVal => Mathf.Clamp((float)dVal, min, max),
                            float fVal => Mathf.Clamp(fVal, min, max),
                            _ => Convert.ToSingle(e.ChangedItem.Value)
                        };

                        e.ChangedItem.PropertyDescriptor.SetValue(e.ChangedItem.Parent.Value ?? newGrid.SelectedObject, Convert.ChangeType(clamped, e.ChangedItem.PropertyDescriptor.PropertyType));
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
                            foreach (var currentSeries in chart.Series)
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
                            if (newPage.Parent is TabControl options && options.SelectedTab == newPage && this.pluginCategoriesControl.SelectedTab == options.Parent && displays.SelectedTab == page)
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
                        var commandItem = menuItem.DropDownItems.Add(map.Key);
                        commandItem.Click += (object e, EventArgs o) => map.Value.Invoke();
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

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MenuStrip windowMenuStrip;
        private EcoToolStripMenuItem fileToolStripMenuItem;
        private EcoToolStripMenuItem saveToolStripMenuItem;
        private EcoToolStripMenuItem saveAsToolStripMenuItem;
        private EcoToolStripMenuItem saveStatsToolStripMenuItem;
        private EcoToolStripMenuItem openToolStripMenuItem;
        private EcoTabPage defaultEcoTabPage;
        private EcoTabControl pluginCategoriesControl;
        private ToolStripMenuItem forgetLoginDetailsToolStripMenuItem;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerMainForm));
            this.windowMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.openToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.saveToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.saveAsToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.forgetLoginDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveStatsToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.defaultEcoTabPage = new Eco.Server.UI.Controls.EcoTabPage();
            this.pluginCategoriesControl = new Eco.Server.UI.Controls.EcoTabControl();
            this.windowMenuStrip.SuspendLayout();
            this.pluginCategoriesControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // windowMenuStrip
            // 
            this.windowMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.windowMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.windowMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.windowMenuStrip.Name = "windowMenuStrip";
            this.windowMenuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.windowMenuStrip.Size = new System.Drawing.Size(1056, 24);
            this.windowMenuStrip.TabIndex = 10;
            this.windowMenuStrip.Text = "windowMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { 
            this.openToolStripMenuItem, 
            this.saveToolStripMenuItem, 
            this.saveAsToolStripMenuItem,
            this.forgetLoginDetailsToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fileToolStripMenuItem.LocalizedText = "File";
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.FIleToolStripMenuItem_DropDownOpening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.LocalizedText = "Open...";
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.LoadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.LocalizedText = "Save";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.LocalizedText = "Save As...";
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            // 
            // forgetLoginDetailsToolStripMenuItem
            // 
            this.forgetLoginDetailsToolStripMenuItem.Name = "forgetLoginDetailsToolStripMenuItem";
            this.forgetLoginDetailsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.forgetLoginDetailsToolStripMenuItem.Text = "Forget Login Details";
            this.forgetLoginDetailsToolStripMenuItem.Click += new System.EventHandler(this.ForgetLoginDetailsToolStripMenuItem_Click);
            // 
            // saveStatsToolStripMenuItem
            // 
            this.saveStatsToolStripMenuItem.LocalizedText = null;
            this.saveStatsToolStripMenuItem.Name = "saveStatsToolStripMenuItem";
            this.saveStatsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // defaultEcoTabPage
            // 
            this.defaultEcoTabPage.Location = new System.Drawing.Point(4, 34);
            this.defaultEcoTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.defaultEcoTabPage.Name = "defaultEcoTabPage";
            this.defaultEcoTabPage.Size = new System.Drawing.Size(1048, 478);
            this.defaultEcoTabPage.TabIndex = 0;
            this.defaultEcoTabPage.Text = "defaultEcoTabPage";
            // 
            // pluginCategoriesControl
            // 
            this.pluginCategoriesControl.Controls.Add(this.defaultEcoTabPage);
            this.pluginCategoriesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pluginCategoriesControl.ItemSize = new System.Drawing.Size(120, 30);
            this.pluginCategoriesControl.Location = new System.Drawing.Point(0, 24);
            this.pluginCategoriesControl.Margin = new System.Windows.Forms.Padding(0);
            this.pluginCategoriesControl.Multiline = true;
            this.pluginCategoriesControl.Name = "pluginCategoriesControl";
            this.pluginCategoriesControl.Padding = new System.Drawing.Point(0, 0);
            this.pluginCategoriesControl.SelectedIndex = 0;
            this.pluginCategoriesControl.Size = new System.Drawing.Size(1056, 516);
            this.pluginCategoriesControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.pluginCategoriesControl.TabIndex = 11;
            // 
            // ServerMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 540);
            this.Controls.Add(this.pluginCategoriesControl);
            this.Controls.Add(this.windowMenuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.windowMenuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimumSize = new System.Drawing.Size(1072, 579);
            this.Name = "ServerMainForm";
            this.Text = "Eco Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerMainForm_Closing);
            this.Load += new System.EventHandler(this.ServerMainForm_Load);
            this.Resize += new System.EventHandler(this.ServerMainForm_Resize);
            this.Disposed += new System.EventHandler(this.ServerMainForm_Disposed);
            this.windowMenuStrip.ResumeLayout(false);
            this.windowMenuStrip.PerformLayout();
            this.pluginCategoriesControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
