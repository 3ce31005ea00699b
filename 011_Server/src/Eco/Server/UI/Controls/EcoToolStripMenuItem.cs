namespace Eco.Server.UI.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Eco.Shared.Localization;

    /// <summary>A menu item whose text is given untranslated and shown in the current language.</summary>
    public class EcoToolStripMenuItem : ToolStripMenuItem
    {
        string localizedText;

        public EcoToolStripMenuItem() { }

        public EcoToolStripMenuItem(string text) : base(text) { }

        /// <summary>The untranslated text; setting it shows its translation.</summary>
        [DefaultValue(null)]
        public string LocalizedText
        {
            get => this.localizedText;
            set
            {
                this.localizedText = value;
                if (value != null) this.Text = Localizer.DoStr(value);
            }
        }
    }
}
