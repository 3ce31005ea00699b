/*
 * Shows each simulation world layer as a colored thumbnail in a scrolling grid on the left pane,
 * with a button bar and a property grid on the right. One WorldLayerPanel is built per layer and
 * cached in layerToBox. Each thumbnail is redrawn after ticks, resizes and paint strokes by
 * mapping the layer's values through a min-to-max color gradient, with salt water drawn over it.
 * The first click on a thumbnail puts that layer's settings into the property grid, and later
 * drags on the same thumbnail paint values into the layer. Buttons force simulation ticks or
 * advance world time, and the climate state can be edited as a clone and applied back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Eco.Core.Plugins.Interfaces;
using Eco.Shared;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.Simulation;
using Eco.Simulation.Time;
using Eco.Simulation.WorldLayers;
using Eco.Simulation.WorldLayers.Editor;
using Eco.Simulation.WorldLayers.Layers;
using Eco.Simulation.Settings;
using SharpNoise.Utilities.Imaging;

namespace Eco.WorldGenerator;

public class WorldLayerEditor : SplitContainer, ITabPage
{
    /// <summary>
    /// Hover position as 0 to 1 fractions, bottom-left origin, shared by all panels so every label
    /// reads the same world spot; it keeps its last value when the mouse leaves a picture box.
    /// </summary>
    public Vector2 PercentPos;
    private const int PanelMargin = 5;
    /// <summary>
    /// Time of the last thumbnail redraw during painting, used to throttle redraws to one per 0.1
    /// seconds.
    /// </summary>
    private double lastPaintUpdate = 0;
    /// <summary>
    /// Cache of each layer's picture box; BuildLayers only creates a panel for a layer missing from
    /// here, so repeated builds just reposition and redraw.
    /// </summary>
    private Dictionary<WorldLayer, PictureBox> layerToBox = new Dictionary<WorldLayer, PictureBox>();
    private List<PictureBox> pictureBoxes = new List<PictureBox>();
    /// <summary>
    /// Set when a mouse press lands on the already selected layer and cleared on mouse up;
    /// MouseMove paints only while it is set.
    /// </summary>
    private bool painting;
    private List<WorldLayerPanel> panels = new List<WorldLayerPanel>();
    private WorldLayerButtons buttonPanel;

    /// <summary>
    /// Target width of each thumbnail panel and also the grid column width used to work out how
    /// many columns fit.
    /// </summary>
    public float PanelWidth = 200;
    /// <summary>
    /// Makes OnTicked return early while its body is already running.
    /// </summary>
    private bool ticking = false;
    private PropertyGrid propertyGrid = new PropertyGrid();

    public WorldLayerEditor()
    {
        // Layers can only be built once the manager has initialised, and building touches
        // controls, so it is marshalled to the UI thread.
        Singleton<WorldLayerManager>.Obj.OnInited.Add(() =>
        {
            this.UIThread(BuildLayers);
        });

        Singleton<WorldLayerManager>.Obj.OnTicked.Add(OnTicked);

        propertyGrid.PropertySort = PropertySort.Categorized;
        propertyGrid.Dock = DockStyle.Fill;
        propertyGrid.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
        // Only a climate state selection is pushed back to the simulation on edit; layer settings
        // objects are edited in place by the grid.
        propertyGrid.PropertyValueChanged += (o, e) =>
        {
            if (propertyGrid.SelectedObject is ClimateState climateState)
            {
                Singleton<WorldLayerManager>.Obj.ClimateSim.ApplySettings(climateState);
            }
        };

        propertyGrid.PropertySort = PropertySort.Categorized;

        buttonPanel = new WorldLayerButtons();
        // The two checkboxes mirror the PushToWorld and PullFromWorld flags in both directions,
        // starting from the current flag values.
        buttonPanel.PushWorld.Checked = EcoDef.Obj.PushToWorld;
        buttonPanel.PullWorld.Checked = EcoDef.Obj.PullFromWorld;
        buttonPanel.PushWorld.CheckedChanged += (s, e) =>
        {
            EcoDef.Obj.PushToWorld = buttonPanel.PushWorld.Checked;
        };
        buttonPanel.PullWorld.CheckedChanged += (s, e) =>
        {
            EcoDef.Obj.PullFromWorld = buttonPanel.PullWorld.Checked;
        };

        buttonPanel.climateButton.MouseClick += (x, y) =>
        {
            // The grid edits a clone, so changes reach the simulation only through ApplySettings
            // in the PropertyValueChanged handler above.
            SetEditObject(Singleton<WorldLayerManager>.Obj.ClimateSim.State.Clone());
        };
        buttonPanel.TickButton.MouseClick += (x, y) =>
        {
            // Ticks run on a worker task so the UI stays responsive; ForceTicks marshals its label
            // updates back to the UI thread.
            Task.Run(() =>
            {
                // A zero or negative count still gives one tick.
                var numTicks = Math.Max(buttonPanel.TicksToApply.Text.ToInt(), 1);
                ForceTicks(numTicks);
            });
        };
        buttonPanel.FastForward.MouseClick += (x, y) =>
        {
            Task.Run(() =>
            {
                // Each forced tick advances 600 seconds, so the converted seconds divided by 600
                // gives the tick count; the cast truncates, for example 1500 seconds gives 2
                // ticks, and less than 600 gives none.
                var numTicks = (int)(TimeUtil.HoursToSeconds(buttonPanel.FastForwardTime.Text.ToFloat()) / 600d);
                ForceTicks(numTicks);
            });
        };
        buttonPanel.buttonJumpForward.MouseClick += (x, y) =>
        {
            // Advances the clock by the whole span at once without running any simulation ticks.
            var timeToAdvance = TimeUtil.HoursToSeconds(buttonPanel.FastForwardTime.Text.ToFloat());
            WorldTime.ForceAdvanceTime(timeToAdvance);
        };

        // One column with two rows: the button panel above the property grid.
        var contain = new TableLayoutPanel();
        contain.Dock = DockStyle.Fill;
        contain.ColumnCount = 1;
        contain.RowCount = 2;

        Panel2.Controls.Add(contain);
        contain.Controls.Add(buttonPanel);
        contain.Controls.Add(propertyGrid);
    }

    /// <summary>
    /// Each iteration advances world time by one 600 second step and then runs one simulation tick,
    /// so the clock and the simulation stay in step.
    /// </summary>
    void ForceTicks(int numTicks)
    {
        for (int i = 0; i < numTicks; i++)
        {
            this.UIThread(() =>
            {
                buttonPanel.TickButton.Text = Localizer.Do($"(Ticking...){Singleton<WorldLayerManager>.Obj.Ticks}");
            });
            WorldTime.ForceAdvanceTime(600d);
            Singleton<EcoSim>.Obj.DoTick(new EcoSim.TickSample());
        }
    }

    void UpdateAllLayers()
    {
        layerToBox.ForEach(x =>
        {
            ApplyWorldLayer(x.Value, x.Key);
        });
    }

    void OnTicked()
    {
        // Hidden editors skip the redraw work entirely; thumbnails are rebuilt on OnEnter.
        if (!Visible)
        {
            return;
        }

        if (ticking)
        {
            return;
        }

        this.UIThread(() => { buttonPanel.TickButton.Text = "Tick: " + Singleton<WorldLayerManager>.Obj.Ticks; });
        this.UIThread(() => { buttonPanel.LastTimeTicked.Text = "Last Time Ticked:\r\n" + WorldTime.Seconds.FormatSpanLongTrickery(); });
        ticking = true;
        // A null mouse argument makes every label keep the last PercentPos and just refresh its
        // value after the tick.
        UpdateAllLabels(null);


        this.UIThread(() =>
        {
            // Redraws only the panels currently in Panel1, each through its cached picture box.
            foreach (var panel in Panel1.Controls.OfType<WorldLayerPanel>())
            {
                ApplyWorldLayer(layerToBox[panel.Layer], panel.Layer);
            }
        });
        ticking = false;
    }

    protected override void InitLayout()
    {
        base.InitLayout();
        Resize += ResizeLayout;
        Layout += ResizeLayout;
    }

    private void ResizeLayout(object? sender, EventArgs? e)
    {
        Dock = DockStyle.Fill;
        Panel1.AutoScroll = true;

        // Keeps the right pane about 250 pixels wide when the left pane can still meet its minimum
        // size; a rebuild follows so the grid fits the new width.
        if (Width - 250 > Panel1MinSize)
        {
            SplitterDistance = Width - 250;
        }
        
        BuildLayers();
    }


    public void OnEnter()
    {
        // Drops all cached panels so the grid is rebuilt from scratch when the tab is entered.
        Clear();
        BuildLayers();
    }

    public void OnLeave()
    {
    }

    public void Clear()
    {
        Panel1.Controls.Clear();
        layerToBox.Clear();
        pictureBoxes.Clear();
        panels.Clear();
    }

    public void BuildLayers()
    {
        if (!Visible)
        {
            return;
        }

        // Whole columns that fit, for example 650 / 200 gives 3; with no room for a single column
        // nothing is built or drawn.
        var columns = (int) (Panel1.Width / PanelWidth);
        if (columns > 0)
        {
            // Sorting by category and then name gives a stable order, so each layer keeps the same
            // grid slot across rebuilds.
            Singleton<WorldLayerManager>.Obj.Layers.OrderBy(x => x.Settings.Category).ThenBy(x => x.Settings.Name)
                .ForEachIndex((worldLayer, i) =>
                {
                    var pictureBox = layerToBox.GetOrDefault(worldLayer);
                    if (pictureBox == null)
                    {
                        var panel = new WorldLayerPanel();

                        panel.Layer = worldLayer;
                        // Scales the designer height by the same factor as the width, for example
                        // a 300 by 450 panel becomes 200 by 300 when PanelWidth is 200.
                        panel.Height = (int)(PanelWidth / panel.Width * panel.Height);
                        panel.Width = (int)PanelWidth;
                        Panel1.Controls.Add(panel);
                        panel.StartingWidth = panel.Width;
                        panel.StartingHeight = panel.Height;
                        panel.MaximizeButton.Click += (s, e) =>
                        {
                            // Scrolling is turned off and reset so the location set below is
                            // measured from the visible top-left; ResizeLayout turns AutoScroll
                            // back on at the next resize or layout.
                            Panel1.AutoScroll = false;
                            Panel1.VerticalScroll.Value = 0;
                            Panel1.HorizontalScroll.Value = 0;

                            var minimum = Math.Min(Width, Height);
                            // Floating-point ratio of the starting height to the starting width.
                            var squareSize = (float)panel.StartingHeight / panel.StartingWidth;
                            // Toggles between maximised and restored; when maximised the panel
                            // fills the editor's height, with a width scaled by the starting
                            // height-to-width ratio.
                            panel.Maxed = !panel.Maxed;
                            if (panel.Maxed)
                            {
                                panel.Size = new Size((int)(squareSize * Height), Height);
                                panel.Location = new Point(0, 0);
                            }
                            else
                            {
                                panel.Size = new Size(panel.StartingWidth, panel.StartingHeight);
                                panel.Location = new Point((int)((Width - squareSize * Height) / 2), 0);
                            }

                            panel.BringToFront();
                            // While one panel is maximised every other WorldLayerPanel is hidden;
                            // restoring shows them all again.
                            foreach (var control in Panel1.Controls)
                            {
                                if (control is WorldLayerPanel)
                                {
                                    (control as Control).Visible = !panel.Maxed || control == panel;
                                }
                            }
                        };

                        panel.LabelLayer.Text = worldLayer.Settings.Name;
                        pictureBox = panel.LayerPictureBox;
                        pictureBoxes.Add(pictureBox);
                        layerToBox[worldLayer] = pictureBox;
                        panels.Add(panel);
                        pictureBox.MouseDown += (sender, e) =>
                        {
                            // The first click on a layer only selects its settings; painting
                            // starts with a press on the layer that is already selected.
                            if (Selected(worldLayer))
                            {
                                PaintLayer(pictureBox, e, worldLayer);
                                painting = true;
                            }
                            else
                            {
                                SelectLayer(worldLayer);
                            }
                        };

                        pictureBox.MouseMove += (sender, e) =>
                        {
                            if (painting && e.Button != 0)
                            {
                                PaintLayer(pictureBox, e, worldLayer);
                            }

                            // Holding Ctrl freezes the value readouts at their last position.
                            if (!(Control.ModifierKeys.HasFlag(Keys.Control)))
                            {
                                UpdateAllLabels(e);
                            }
                        };
                        pictureBox.MouseUp += (sender, e) =>
                        {
                            painting = false;
                        };
                    }

                    // Grid slot from the sorted index, for example with 3 columns index 4 lands at
                    // column 1, row 1.
                    var p = GetPanel(worldLayer);
                    if (p != null)
                    {
                        p.Location = new Point(p.Width * (i % columns),
                            p.Height * (i / columns));
                    }
                    ApplyWorldLayer(pictureBox, worldLayer);
                });    
        }
    }

    private bool Selected(WorldLayer worldLayer)
    {
        // Reference comparison with the settings found by name, so when the climate clone is being
        // edited no layer counts as selected.
        return propertyGrid.SelectedObject == LayerSettings(worldLayer);
    }

    private WorldLayerSettings LayerSettings(WorldLayer layer)
    {
        // Matches by name, and returns null when the manager has no settings with that name.
        return Singleton<WorldLayerManager>.Obj.Settings.FirstOrDefault(x => x.Name == layer.Settings.Name);
    }

    private void SelectLayer(WorldLayer layer)
    {
        SetEditObject(LayerSettings(layer));
    }

    public void SetEditObject(object value)
    {
        propertyGrid.SelectedObject = value;
    }

    private WorldLayerPanel GetPanel(WorldLayer layer)
    {
        return panels.FirstOrDefault(x => x.Layer == layer);
    }

    private void UpdateAllLabels(MouseEventArgs e)
    {
        Panel1.Controls.OfType<WorldLayerPanel>().ForEach(x =>
        {
            UpdateLabel(x, e);
        });
    }

    private void UpdateLabel(WorldLayerPanel panel, MouseEventArgs e)
    {
        // Strict bounds, so positions on or outside the box edges keep the previous PercentPos; Y
        // is flipped so the bottom is 0, for example e.Y 50 in a 200 high box gives 0.75.
        if (e != null && e.X > 0 && e.X < panel.LayerPictureBox.Width && e.Y > 0 && e.Y < panel.LayerPictureBox.Height)
        {
            PercentPos = new Vector2(Mathf.Clamp((float) e.X / panel.LayerPictureBox.Width, 0, 1),
                Mathf.Clamp(1 - (float) e.Y / panel.LayerPictureBox.Height, 0, 1));
        }

        var worldPos = panel.Layer.PercentToWorldPos(PercentPos);
        // Clamps into the voxel world; the second component is bounded by the world's z size.
        worldPos = new Vector2i((int)Mathf.Clamp(worldPos.x, 0, Eco.Shared.Voxel.World.VoxelSize.x - 1), (int)Mathf.Clamp(worldPos.y, 0, Eco.Shared.Voxel.World.VoxelSize.z - 1));

        var val = panel.Layer.EntryWorldPos(worldPos.Floor);

        var text = string.Empty;
        var layerPos = panel.Layer.WorldPosToLayerPos(worldPos.Floor);
        // Label shows the layer's own text for the cell, then world and layer positions, then the
        // value to three decimals.
        text = panel.Layer.ToString(layerPos) + worldPos + "/" + layerPos + ": " + val.ToString("0.000");

        this.UIThread(() =>
        {
            panel.LabelLayer.Text = text;
        });
    }

    private void PaintLayer(PictureBox box, MouseEventArgs e, WorldLayer worldLayer)
    {
        if (e.Button == MouseButtons.None)
        {
            return;
        }
        
        // Brush radius is 1 by default, 5 with Shift and 10 with Ctrl; Ctrl wins when both are
        // held because it is checked later.
        float size = 1;
        var range = worldLayer.Settings.Range;
        float flow = 1;
        var desiredVal = range.max;
        if (Control.ModifierKeys.HasFlag(Keys.Shift))
        {
            size = 5;
        }

        if (Control.ModifierKeys.HasFlag(Keys.Control))
        {
            size = 10;
        }

        if (ModifierKeys.HasFlag(Keys.Alt))
        {
            // With Alt each step moves only 5 percent toward the target, for example 0.2 toward 1
            // becomes 0.2 * 0.95 + 1 * 0.05 = 0.24.
            flow *= 0.05f;
        }

        if (e.Button == MouseButtons.Right)
        {
            // The right button paints toward 0 instead of the range maximum; the result is still
            // clamped to the layer's range.
            desiredVal = 0;
        }

        // Y is flipped so the bottom of the picture is 0, matching the bottom-up row order used
        // when drawing.
        var percent = new Vector2(((float)e.X / box.Width), (1 - (float)e.Y / box.Height));
        var worldPos = worldLayer.PercentToRawPos(percent);
        worldLayer.ApplyRadius(worldPos.Floor, size, (x, val) =>
        {
            return range.Clamp((val * (1 - flow)) + (desiredVal * flow));
        });

        // The thumbnail redraws at most once per 0.1 seconds while dragging, but the layer is
        // modified on every call.
        if (TimeUtil.Seconds - lastPaintUpdate > 0.1f)
        {
            ApplyWorldLayer(layerToBox[worldLayer], worldLayer);
            lastPaintUpdate = TimeUtil.Seconds;
        }

        worldLayer.Modify();
    }

    private void ApplyWorldLayer(PictureBox box, WorldLayer layer)
    {
        if (box == null || layer == null)
        {
            return;
        }

        // Draws into a raw 24-bit byte buffer of stride times height bytes and copies it into the
        // locked bitmap in one step.
        var bitmap = new Bitmap(box.Width, box.Height);
        var bitmapData = bitmap.LockBits(
            new Rectangle(0, 0, bitmap.Width, bitmap.Height),
            ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

        var ptr = bitmapData.Scan0;
        var bytes = bitmapData.Stride * bitmap.Height;
        var rgbValues = new byte[bytes];

        var gradientMap = new GradientColor(
            new List<GradientColor.GradientPoint>
            {
                new GradientColor.GradientPoint(0, layer.Settings.MinColor.ToSharpNoiseColor()),
                new GradientColor.GradientPoint(1, layer.Settings.MaxColor.ToSharpNoiseColor()),
            });

        var grassColor = new GradientColor(
            new List<GradientColor.GradientPoint>
            {
                new GradientColor.GradientPoint(0, Eco.Shared.Utils.Color.White.ToSharpNoiseColor()),
                new GradientColor.GradientPoint(1, Eco.Shared.Utils.Color.Brown.ToSharpNoiseColor()),
            }
        );
        var waterGradient = new GradientColor(
            new List<GradientColor.GradientPoint>
            {
                new GradientColor.GradientPoint(0, Eco.Shared.Utils.Color.LightBlue.ToSharpNoiseColor()),
            }
        );
        
        // The selected layer is drawn fully first; salt water is then drawn in light blue over
        // every other layer.
        DrawLayer(layer, gradientMap, bitmap, rgbValues, bitmapData.Stride, false);
        if (layer.Settings.Name != LayerNames.SaltWater)
        {
            DrawLayer(Singleton<WorldLayerManager>.Obj.GetLayer(LayerNames.SaltWater), waterGradient, bitmap, rgbValues, bitmapData.Stride, true);
        }

        // The buffer must be copied before UnlockBits, and the finished bitmap is assigned on the
        // UI thread.
        Marshal.Copy(rgbValues, 0, ptr, bytes);

        bitmap.UnlockBits(bitmapData);
        
        this.UIThread(() =>
        {
            box.Image = bitmap;
            Invalidate();
        });
    }

    private void DrawLayer(WorldLayer layer, GradientColor gradientMap, Bitmap bitmap, byte[] rgbValues, int stride, bool transparent)
    {
        var bitmapWidth = bitmap.Width;
        var bitmapHeight = bitmap.Height;
        var range = layer.Settings.RenderRange;

        // Pixels per layer cell on each axis, for example a 200 pixel bitmap over a 50 cell layer
        // gives 4, so cell x 3 fills columns 12 to 15.
        var drawRange = new Vector2((float)bitmap.Width / layer.Width, (float)bitmap.Height / layer.Height);

        foreach (var pos in layer.Size.XYIter())
        {
            
            // Reads row Height - 1 - y so that layer row 0 ends up at the bottom of the image; the
            // value is turned into a fraction of the render range for the gradient.
            var precentThrough = range.PercentThrough(layer.RawEntry(new Vector2i(pos.x, layer.Height - 1 - pos.y)));
            if (transparent)
            {
                // In overlay mode these cells are left undrawn, so the pixels from the first pass
                // show through.
                if (precentThrough == range.min)
                {
                    continue;
                }
            }

            var color = gradientMap.GetColor(precentThrough);
            // Bitmap columns come from pos.x and rows from pos.y, so offset is row * stride +
            // column * 3.
            for (int column = (int)(pos.x * drawRange.x); column < (int)((pos.x + 1) * drawRange.x); column++)
            {
                for (int row = (int)(pos.y * drawRange.y); row < (int)((pos.y + 1) * drawRange.y); row++)
                {
                    var offset = row * stride + column * 3;

                    // Format24bppRgb stores each pixel as blue, green, red.
                    rgbValues[offset] = color.Blue;
                    rgbValues[offset + 1] = color.Green;
                    rgbValues[offset + 2] = color.Red;
                }
            }
        }
    }

    /// <summary>
    /// Brown for fertile blocks and white for all other blocks.
    /// </summary>
    private System.Drawing.Color TerrainColor(Eco.World.Block block)
    {
        if (block.Is<Eco.World.Blocks.Fertile>())
        {
            return System.Drawing.Color.Brown;
        }

        return System.Drawing.Color.White;
    }

    protected override void Dispose(bool disposing)
    {
        // The grid and button panel are disposed only on explicit disposal, before the base class
        // releases its own resources.
        if (disposing)
        {
            propertyGrid.Dispose();
            buttonPanel.Dispose();
        }

        base.Dispose(disposing);
    }
}
