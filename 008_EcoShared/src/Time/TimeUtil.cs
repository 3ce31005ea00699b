namespace Eco.Shared.Time
{
    using System.Diagnostics;

    /// <summary>Time since the program started.</summary>
    public static class TimeUtil
    {
        static readonly Stopwatch Clock = Stopwatch.StartNew();

        /// <summary>Seconds since the program started.</summary>
        public static double Seconds => Clock.Elapsed.TotalSeconds;

        /// <summary>The seconds in <paramref name="days"/> days.</summary>
        public static double DaysToSeconds(double days) => days * 24 * 60 * 60;

        /// <summary>The seconds in <paramref name="hours"/> hours.</summary>
        public static double HoursToSeconds(double hours) => hours * 60 * 60;

        /// <summary>The hours in <paramref name="seconds"/> seconds.</summary>
        public static double SecondsToHours(double seconds) => seconds / (60 * 60);

        public static double SecondsToDays(double seconds) => seconds / (24 * 60 * 60);
    }
}
