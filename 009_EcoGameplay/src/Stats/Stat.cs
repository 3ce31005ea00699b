namespace Eco.Stats
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A value of the world recorded over time (in seconds of world time).</summary>
    public class Stat
    {
        readonly List<KeyValuePair<double, float>> samples = new List<KeyValuePair<double, float>>();

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Unit { get; set; }

        public void Record(double time, float value) { lock (this.samples) this.samples.Add(new KeyValuePair<double, float>(time, value)); }

        /// <summary>The samples from <paramref name="start"/> to <paramref name="end"/> seconds, oldest first.</summary>
        public IReadOnlyList<KeyValuePair<double, float>> Samples(double start, double end) { lock (this.samples) return this.samples.Where(s => s.Key >= start && s.Key <= end).OrderBy(s => s.Key).ToList(); }
    }
}
