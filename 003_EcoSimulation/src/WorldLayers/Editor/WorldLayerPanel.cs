namespace Eco.Simulation.WorldLayers.Editor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>One world layer in the editor: its picture, a label with the value under the mouse, and a button that fills the pane with it.</summary>
    public class WorldLayerPanel : UserControl
    {
        public WorldLayer Layer { get; set; }
        public PictureBox LayerPictureBox { get; } = new PictureBox();
        public Label LabelLayer { get; } = new Label();
        public Button MaximizeButton { get; } = new Button();

        /// <summary>The size before the panel was maximized.</summary>
        public int StartingWidth { get; set; }
        public int StartingHeight { get; set; }
        public bool Maxed { get; set; }

        public WorldLayerPanel()
        {
            this.Size = new Size(200, 240);
            this.BorderStyle = BorderStyle.FixedSingle;

            this.LayerPictureBox.Dock = DockStyle.Fill;
            this.LayerPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

            this.LabelLayer.Dock = DockStyle.Bottom;
            this.LabelLayer.Height = 40;
            this.LabelLayer.Font = new Font(FontFamily.GenericSansSerif, 7);

            this.MaximizeButton.Text = "□";
            this.MaximizeButton.Size = new Size(20, 20);
            this.MaximizeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.MaximizeButton.Location = new Point(this.Width - 22, 0);

            this.Controls.Add(this.MaximizeButton);
            this.Controls.Add(this.LayerPictureBox);
            this.Controls.Add(this.LabelLayer);
            this.MaximizeButton.BringToFront();
        }
    }
}
