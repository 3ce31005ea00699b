namespace Eco.Ocl.Support
{
    using System;
    using Eco.ObjectRepresentation;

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

        /// <summary>The sum of the numbers (or times) of a collection, of their type; 0 for none.</summary>
        public static object sum(IElementCollection list)
        {
            object total = null;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                object value = list[i]?.AsObject;
                if (value == null)
                {
                    continue;
                }
                if (total == null)
                {
                    total = value;
                }
                else if (value is TimeSpan time)
                {
                    total = (TimeSpan)total + time;
                }
                else if (value is int number && total is int sumSoFar)
                {
                    total = sumSoFar + number;
                }
                else if (value is decimal amount && total is decimal amountSoFar)
                {
                    total = amountSoFar + amount;
                }
                else
                {
                    total = Convert.ToDouble(total) + Convert.ToDouble(value);
                }
            }
            return total ?? 0;
        }

        /// <summary>The mean of the numbers of a collection; 0 for none.</summary>
        public static double average(IElementCollection list)
        {
            double total = 0;
            int count = 0;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                object value = list[i]?.AsObject;
                if (value != null)
                {
                    total += Convert.ToDouble(value);
                    count++;
                }
            }
            return count == 0 ? 0 : total / count;
        }

        /// <summary>The largest value of a collection, or null for none.</summary>
        public static object maxValue(IElementCollection list)
        {
            return Extreme(list, 1);
        }

        /// <summary>The smallest value of a collection, or null for none.</summary>
        public static object minValue(IElementCollection list)
        {
            return Extreme(list, -1);
        }

        private static object Extreme(IElementCollection list, int sign)
        {
            object best = null;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                object value = list[i]?.AsObject;
                if (value != null && (best == null || sign * ((IComparable)value).CompareTo(best) > 0))
                {
                    best = value;
                }
            }
            return best;
        }
    }
}
