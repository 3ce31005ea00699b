/*
 * Keeps a periodic update's period in step with a plugin setting. Initialize stores the plugin and
 * a period-reading function, subscribes to parameter changes and applies the current value at
 * once. Each later change re-reads the period and shifts the pending tick by the same difference,
 * capped at one period from now.
 */
using System;
using Eco.Core;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Serialization;
using Eco.Core.Utils;
using Eco.Core.Utils.Logging;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;
using Eco.Shared.Time;
using Eco.Shared.Utils;

namespace Eco.Simulation.Time
{
    /// <summary>Periodic update whose period follows a plugin config parameter.</summary>
    [Serialized]
    public class PeriodicUpdateConfig : PeriodicUpdate
    {
        private Func<double> getPeriod;
        private IConfigurablePlugin plugin;

        public PeriodicUpdateConfig() : base(0, true, true) { }
        public PeriodicUpdateConfig(bool userRealTime = true) : base(0, userRealTime, true) {}


        /// <summary>
        /// Any parameter change on this plugin triggers a re-read, not only the monitored one.
        /// </summary>
        public void Initialize(IConfigurablePlugin plugin, Func<double> paramToMonitor)
        {
            this.getPeriod = paramToMonitor;
            this.plugin = plugin;
            plugin.ParamChanged.Add(this.UpdateInterval);
            this.UpdateInterval();
        }


        private void UpdateInterval(object config, string paramName)
        {
            this.UpdateInterval();
        }


        private void UpdateInterval()
        {
            var newVal = getPeriod();
            if (newVal == this.Period)
            {
                return;
            }

            // Shift the scheduled tick by the change: period 60 to 90 with next tick at 100 moves
            // it to 130.
            var delta = newVal - this.Period;
            this.Period = newVal;
            NextTickTime += delta;

            // Cap the next tick at one new period away: with Time 20 and period 90, 130 becomes
            // 110.
            if (NextTickTime > base.Time + Period)
            {
                NextTickTime = base.Time + Period;
            }
        }

        ///<summary>Describe the update's time remaining and frequency.</summary>
        public LocString Describe()
        {
            // Math.Max shows zero rather than a negative span once the tick is overdue.
            return Localizer.Do($"Next tick in {TimeFormatter.FormatSpanColor(Math.Max(0, NextTickTime - TimeUtil.Seconds), TimeFormatter.Rounding.Truncated, false)} (ticks every {TimeFormatter.FormatSpanColor(Period, TimeFormatter.Rounding.Seconds, absVal: true)})");
        }
    }
}
