namespace Eco.Shared.Utils
{
    using Eco.Shared.Time;

    /// <summary>A throttle: <see cref="DoUpdate"/> is true at most once per <see cref="Period"/> seconds of real time.</summary>
    public class PeriodicUpdate
    {
        public PeriodicUpdate(double period) => this.Period = period;

        public double Period { get; set; }

        /// <summary>The time from which the next update is due.</summary>
        public double NextTickTime { get; set; }

        /// <summary>Whether an update is due; when it is, the next one is due a period later.</summary>
        public bool DoUpdate
        {
            get
            {
                lock (this)
                {
                    var now = TimeUtil.Seconds;
                    if (now < this.NextTickTime) return false;
                    this.NextTickTime = now + this.Period;
                    return true;
                }
            }
        }
    }
}
