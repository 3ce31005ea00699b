namespace Eco.Simulation.WorldLayers.Editor
{
    using System;
    using System.Windows.Forms;

    public static class ControlExtensions
    {
        /// <summary>Runs an action on the control's window thread: at once when called there or before the control has a window, else queued.</summary>
        public static void UIThread(this Control control, Action action)
        {
            if (control.IsDisposed) return;
            if (control.InvokeRequired && control.IsHandleCreated) control.BeginInvoke(action);
            else action();
        }
    }
}
