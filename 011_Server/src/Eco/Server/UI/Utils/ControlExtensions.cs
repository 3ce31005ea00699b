namespace Eco.Server.UI.Utils
{
    using System.Reflection;
    using System.Windows.Forms;

    public static class ControlExtensions
    {
        static readonly PropertyInfo DoubleBuffered = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Sets the control's (protected) double buffering, which cuts flicker on frequent redraws.</summary>
        public static void SetDoubleBuffered(this Control control, bool enabled) => DoubleBuffered.SetValue(control, enabled);
    }
}
