namespace Eco.Shared.Time
{
    using System.Diagnostics;

    /// <summary>Time since the program started.</summary>
    public static class TimeUtil
    {
        static readonly Stopwatch Clock = Stopwatch.StartNew();

        /// <summary>Seconds since the program started.</summary>
        public static double Seconds => Clock.Elapsed.TotalSeconds;
    }
}
