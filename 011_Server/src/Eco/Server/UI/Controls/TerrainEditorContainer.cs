namespace Eco.Server.UI.Controls
{
    using System.Windows.Forms;

    /// <summary>Holds a terrain editor in a tab; refreshed when its tab is selected.</summary>
    public class TerrainEditorContainer : Control
    {
    }
}
