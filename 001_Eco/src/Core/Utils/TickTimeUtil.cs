namespace Eco.Core.Utils
{
    using System;
    using System.Diagnostics;

    /// <summary>Times the parts of a tick.</summary>
    public static class TickTimeUtil
    {
        /// <summary>Runs <paramref name="action"/> and returns the seconds it took.</summary>
        public static double TimeSubprocess(Action action)
        {
            var stopwatch = Stopwatch.StartNew();
            action();
            return stopwatch.Elapsed.TotalSeconds;
        }
    }
}
