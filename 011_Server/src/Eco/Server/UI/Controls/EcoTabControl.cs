namespace Eco.Server.UI.Controls
{
    using System.Windows.Forms;

    /// <summary>The server window's tab control.</summary>
    public class EcoTabControl : TabControl
    {
    }
}
