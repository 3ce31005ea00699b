namespace Eco.Server.UI
{
    using System;
    using System.Linq;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>Runs the <see cref="ServerMainForm"/> on a UI thread of its own while the server runs.</summary>
    internal static class ServerWindow
    {
        static ServerMainForm form;

        /// <summary>Opens the window; <paramref name="onClosed"/> runs when it closes (by the user or by <see cref="Close"/>).</summary>
        public static void Open(Action onClosed)
        {
            var thread = new Thread(() =>
            {
                Application.EnableVisualStyles();
                form = new ServerMainForm();
                // Forgotten first: the stop that onClosed starts calls Close while the closed form tears down its handle.
                form.FormClosed += (_, _) => { form = null; onClosed(); };
                form.Shown += (_, _) => Log.WriteLine(Localizer.Do($"Server window open, tabs: {form.Controls.OfType<TabControl>().SelectMany(t => t.TabPages.Cast<TabPage>()).Select(p => p.Text).TextList()}"));
                Application.Run(form);
            })
            {
                Name = "UI Thread",
                IsBackground = true,
            };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Closes the window, if it is open.</summary>
        public static void Close()
        {
            var current = form;
            if (current != null && current.IsHandleCreated && !current.IsDisposed)
                current.BeginInvoke(new Action(current.Close));
        }
    }
}
