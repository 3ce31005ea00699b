namespace Eco.Ocl.Support
{
    using System;

    /// <summary>Number and date functions, each installed as an OCL operation of its name.</summary>
    public static class OclStandardOperations
    {
        /// <summary>Integer absolute value.</summary>
        public static int abs(int a) => Math.Abs(a);

        /// <summary>Real absolute value.</summary>
        public static double abs(double a) => Math.Abs(a);

        /// <summary>The largest integer not above a real.</summary>
        public static int floor(double a) => (int)Math.Floor(a);

        /// <summary>The nearest integer to a real (halves away from zero).</summary>
        public static int round(double a) => (int)Math.Round(a, MidpointRounding.AwayFromZero);

        /// <summary>The larger of two integers.</summary>
        public static int max(int a, int b) => Math.Max(a, b);

        /// <summary>The smaller of two integers.</summary>
        public static int min(int a, int b) => Math.Min(a, b);

        /// <summary>Whether a date lies in a range, both ends included.</summary>
        public static bool inDateRange(DateTime date, DateTime from, DateTime to) => date >= from && date <= to;

        /// <summary>Whether a time lies in a range, both ends included.</summary>
        public static bool inTimeRange(TimeSpan time, TimeSpan from, TimeSpan to) => time >= from && time <= to;
    }
}
