/*
 * Lays out the world-layer editor's controls in a left-to-right flow panel. A flow break after
 * chosen controls splits them into six rows: the two switches, the climate button, the tick button
 * with its count, fast forward with its hours, jump forward, and the last-tick label. The controls
 * are get-only properties, so the code that hosts this panel wires their events and reads their
 * text.
 */
namespace Eco.Simulation.WorldLayers.Editor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>The world-layer editor's controls: push and pull switches, the climate, ticking, fast forward and jumping the clock.</summary>
    public class WorldLayerButtons : UserControl
    {
        public CheckBox PushWorld { get; } = new CheckBox { Text = "Push to world", AutoSize = true };
        public CheckBox PullWorld { get; } = new CheckBox { Text = "Pull from world", AutoSize = true };
        public Button climateButton { get; } = new Button { Text = "Climate", AutoSize = true };
        public Button TickButton { get; } = new Button { Text = "Tick N", Width = 110 };
        /// <summary>
        /// Holds plain text, and nothing here checks that it is a number, so whoever reads it must
        /// parse it.
        /// </summary>
        public TextBox TicksToApply { get; } = new TextBox { Text = "1", Width = 60 };
        public Button FastForward { get; } = new Button { Text = "Fast forward H hours", AutoSize = true };
        public Button buttonJumpForward { get; } = new Button { Text = "Jump forward", AutoSize = true };
        public TextBox FastForwardTime { get; } = new TextBox { Text = "1", Width = 60 };
        public Label LastTimeTicked { get; } = new Label { Text = "Last Time Ticked:", AutoSize = true };

        public WorldLayerButtons()
        {
            this.Size = new Size(240, 170);
            this.Dock = DockStyle.Fill;
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight };
            flow.Controls.AddRange(new Control[] { this.PushWorld, this.PullWorld, this.climateButton, this.TickButton, this.TicksToApply, this.FastForward, this.FastForwardTime, this.buttonJumpForward, this.LastTimeTicked });
            flow.SetFlowBreak(this.PullWorld, true);
            flow.SetFlowBreak(this.climateButton, true);
            flow.SetFlowBreak(this.TicksToApply, true);
            flow.SetFlowBreak(this.FastForwardTime, true);
            flow.SetFlowBreak(this.buttonJumpForward, true);
            this.Controls.Add(flow);
        }
    }
}
