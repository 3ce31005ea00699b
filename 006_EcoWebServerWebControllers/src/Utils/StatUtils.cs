namespace Eco.WebServer.Utils
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Time;
    using Eco.Stats;

    public static class StatUtils
    {
        /// <summary>The number of points a graph has at most.</summary>
        public const int GraphPoints = 50;

        /// <summary>
        /// The stat's graph from <paramref name="startDay"/> to <paramref name="endDay"/>: the day range cut into equal steps
        /// (the interval, in days), each step that holds samples giving one point at its start with their mean value.
        /// </summary>
        public static (Stat info, TimeValue[] timeValues, float interval) GetGraphValuesFromDayRange(Stat stat, float startDay, float endDay)
        {
            var interval = endDay > startDay ? (endDay - startDay) / GraphPoints : 0;
            var samples = stat.Samples(TimeUtil.DaysToSeconds(startDay), TimeUtil.DaysToSeconds(endDay));
            var points = samples
                .GroupBy(s => interval > 0 ? System.Math.Min(GraphPoints - 1, (int)((TimeUtil.SecondsToDays(s.Key) - startDay) / interval)) : 0)
                .OrderBy(g => g.Key)
                .Select(g => new TimeValue { Time = startDay + g.Key * interval, Value = g.Average(s => s.Value) })
                .ToArray();
            return (stat, points, interval);
        }
    }
}
