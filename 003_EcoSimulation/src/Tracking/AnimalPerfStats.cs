/*
 * Counts animal ticks run and skipped. Collect turns these counts into per-second rates over the
 * world time since the previous Collect, then restarts the window. The first window starts at
 * world time zero.
 */
using System.Text;
using Eco.Shared.Localization;
using Eco.Simulation.Settings;
using Eco.Simulation.Time;

namespace Eco.Simulation.Tracking
{
    public class AnimalPerfStats
    {
        private double startedTiming;
        private float ticks;
        private float ticksSkipped;

        public void Tick()
        {
            this.ticks++;
        }

        public void TickSkipped()
        {
            this.ticksSkipped++;
        }

        public string Collect()
        {
            var deltaTime = WorldTime.Seconds - this.startedTiming;

            var str = new StringBuilder();
            str.AppendLine(Localizer.Do(t:$"Animal ticks: {(this.ticks/deltaTime).ToString("0.#")}/s"));
            // The skipped rate is only reported while animal behavior lodding is enabled, though
            // skips are counted either way.
            if (EcoDef.Obj.AnimalBehaviorLodding)
            {
                str.AppendLine(Localizer.Do(t:$"(Animal lodding enabled, skipped due to not observed): {(this.ticksSkipped/deltaTime).ToString("0.#")}/s"));
            }

            this.ticks = 0;
            this.ticksSkipped = 0;
            this.startedTiming = WorldTime.Seconds;

            return str.ToString();
        }
    }
}
