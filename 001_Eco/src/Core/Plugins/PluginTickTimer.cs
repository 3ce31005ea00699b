namespace Eco.Core.Plugins
{
    using System.Diagnostics;
    using System.Threading;

    /// <summary>Times a plugin's ticks: each tick fills a fresh <typeparamref name="T"/>, and the last finished one is shown.</summary>
    public class PluginTickTimer<T> where T : class, ITickSample, new()
    {
        readonly string name;
        readonly Stopwatch stopwatch = new Stopwatch();
        T current;
        T last;
        int ticks;
        int ticking;

        public PluginTickTimer(string name) { this.name = name; }

        /// <summary>Whether a tick is running.</summary>
        public bool IsTicking => Volatile.Read(ref this.ticking) != 0;

        /// <summary>Starts a tick and returns its sample to fill.</summary>
        public T BeginTick()
        {
            Volatile.Write(ref this.ticking, 1);
            this.current = new T();
            this.stopwatch.Restart();
            return this.current;
        }

        /// <summary>Ends the tick begun last.</summary>
        public void EndTick()
        {
            this.current.TimeTotal = this.stopwatch.Elapsed.TotalSeconds;
            this.last = this.current;
            this.ticks++;
            Volatile.Write(ref this.ticking, 0);
        }

        public override string ToString() =>
            this.last == null ? $"{this.name}: no tick yet" : $"{this.name}: {this.ticks} ticks, last took {this.last.TimeTotal * 1000:0.##} ms";
    }
}
