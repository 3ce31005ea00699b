namespace Eco.Simulation.Time
{
    using System;
    using System.Diagnostics;
    using Eco.Shared.Serialization;

    /// <summary>The world clock: seconds the world has run, saved across restarts and advancing in real time while the server runs.</summary>
    [Serialized]
    public class WorldTime
    {
        static WorldTime current = new WorldTime();
        static readonly Stopwatch sinceOffset = Stopwatch.StartNew();
        static readonly object sync = new object();

        /// <summary>The world time at the last <see cref="ResetOffset"/>; this is what is saved.</summary>
        public double StoredSeconds { get; set; }

        /// <summary>The newest clock made or loaded becomes the world's clock.</summary>
        public WorldTime() => current = this;

        /// <summary>Seconds the world has run.</summary>
        public static double Seconds
        {
            get { lock (sync) return current.StoredSeconds + sinceOffset.Elapsed.TotalSeconds; }
        }

        /// <summary>The world time at a real time of this run.</summary>
        public static double FromRealTime(DateTime time) => Seconds - (DateTime.Now - time).TotalSeconds;

        /// <summary>Whether the world's hour of day (world seconds taken as seconds of 24-hour days) lies between 20:00 and 6:00.</summary>
        public static bool IsNight()
        {
            var hour = Seconds / 3600 % 24;
            return hour >= 20 || hour < 6;
        }

        /// <summary>Moves the clock forward by <paramref name="seconds"/> without waiting.</summary>
        public static void ForceAdvanceTime(double seconds)
        {
            lock (sync) current.StoredSeconds += seconds;
        }

        /// <summary>Folds the real time passed since the last reset into the stored time.</summary>
        public static void ResetOffset()
        {
            lock (sync)
            {
                current.StoredSeconds += sinceOffset.Elapsed.TotalSeconds;
                sinceOffset.Restart();
            }
        }
    }
}
