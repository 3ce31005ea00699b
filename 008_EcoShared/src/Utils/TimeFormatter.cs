namespace Eco.Shared.Utils
{
    using System;

    /// <summary>Writes spans of time for people to read.</summary>
    public static class TimeFormatter
    {
        /// <summary>A span in seconds as days, hours, minutes and seconds, leaving out leading zero parts, e.g. "1 day 2 hours 0 minutes 5 seconds".</summary>
        public static string FormatSpanLongTrickery(this double seconds)
        {
            var span = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
            string Part(int value, string unit) => $"{value} {unit}{(value == 1 ? "" : "s")}";
            var text = Part(span.Seconds, "second");
            if (span.TotalMinutes >= 1) text = Part(span.Minutes, "minute") + " " + text;
            if (span.TotalHours >= 1) text = Part(span.Hours, "hour") + " " + text;
            if (span.TotalDays >= 1) text = Part((int)span.TotalDays, "day") + " " + text;
            return text;
        }
    }
}
