/*
 * Reports server process metrics by name for monitoring, and shows uptime as the plugin's status.
 * Both measure uptime from the moment this singleton was created.
 */
namespace Eco.Core.DebugStatistic
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Measures the server process: memory, threads, processor time and uptime.</summary>
    public class PerformancePlugin : Singleton<PerformancePlugin>, IServerPlugin
    {
        /// <summary>
        /// UTC, so a daylight-saving change on the host does not shift the uptime.
        /// </summary>
        readonly DateTime started = DateTime.UtcNow;

        /// <summary>
        /// Formatted as days.hh:mm:ss; 1 day, 2 h, 3 min and 4 s shows as "1.02:03:04".
        /// </summary>
        public string GetStatus()   => Localizer.Do($"Up {DateTime.UtcNow - this.started:d\\.hh\\:mm\\:ss}");
        public string GetCategory() => Localizer.DoStr("System");
        public override string ToString() => Localizer.DoStr("Performance");

        /// <summary>The current value of each monitored metric, by name.</summary>
        public IEnumerable<KeyValuePair<string, double>> GetMonitoredMetrics()
        {
            // Lives as long as the enumeration, so each new enumeration reads a fresh process
            // snapshot and disposes it when done.
            using var process = Process.GetCurrentProcess();
            // Bytes divided by 1048576 give MB; 52428800 bytes gives 50.
            yield return new KeyValuePair<string, double>("Memory.WorkingSetMB", process.WorkingSet64 / 1048576.0);
            // The false argument reads the managed heap size without forcing a garbage collection.
            yield return new KeyValuePair<string, double>("Memory.ManagedMB", GC.GetTotalMemory(false) / 1048576.0);
            yield return new KeyValuePair<string, double>("Threads", process.Threads.Count);
            // Processor time summed over all threads and cores, so on a multicore host it can
            // exceed the uptime.
            yield return new KeyValuePair<string, double>("Cpu.TotalSeconds", process.TotalProcessorTime.TotalSeconds);
            yield return new KeyValuePair<string, double>("Uptime.Seconds", (DateTime.UtcNow - this.started).TotalSeconds);
        }
    }
}
