namespace Eco.Core.Utils
{
    using System;
    using System.Collections.Generic;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Keeps objects that must be disposed when the server stops.</summary>
    public static class Dispository
    {
        static readonly List<IDisposable> disposables = new List<IDisposable>();

        public static T Add<T>(T disposable) where T : IDisposable
        {
            lock (disposables) disposables.Add(disposable);
            return disposable;
        }

        /// <summary>Disposes everything added, last first; one failure does not stop the rest.</summary>
        public static void DisposeAll()
        {
            IDisposable[] all;
            lock (disposables) { all = disposables.ToArray(); disposables.Clear(); }
            for (var i = all.Length - 1; i >= 0; i--)
            {
                try { all[i].Dispose(); }
                catch (Exception e) { Log.WriteError(Localizer.DoStr("Failed to dispose " + all[i]), e); }
            }
        }
    }
}
