namespace Eco.Core.Utils
{
    using System;
    using System.Diagnostics;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Logs a task's name when it starts and, when disposed, how long it took.</summary>
    public class TimedTask : IDisposable
    {
        readonly LocString name;
        readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public TimedTask(LocString name, bool logStart = false)
        {
            this.name = name;
            if (logStart) Log.WriteLine(new LocString(name + "..."));
        }

        public void Dispose() => Log.WriteLine(new LocString($"{this.name} done in {this.stopwatch.ElapsedMilliseconds} ms"));
    }
}
