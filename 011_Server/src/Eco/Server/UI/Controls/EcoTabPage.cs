namespace Eco.Server.UI.Controls
{
    using System.Windows.Forms;

    /// <summary>A page of an <see cref="EcoTabControl"/>.</summary>
    public class EcoTabPage : TabPage
    {
        public EcoTabPage() { }

        public EcoTabPage(string text) : base(text) { }
    }
}
