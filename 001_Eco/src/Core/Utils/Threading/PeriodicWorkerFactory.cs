namespace Eco.Core.Utils.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Makes workers that repeat an action with a pause between runs.</summary>
    public static class PeriodicWorkerFactory
    {
        public static RepeatableActionWorker Create(TimeSpan span, Action action) =>
            new RepeatableActionWorker(_ => { action(); return Task.CompletedTask; }, span) { Name = action.Method.DeclaringType?.Name + "." + action.Method.Name };

        public static IWorker CreateWithInterval(TimeSpan interval, Func<CancellationToken, Task> action) => new RepeatableActionWorker(action, interval);

        /// <summary>A worker that calls <paramref name="action"/> now and then once per interval.</summary>
        public static IntervalActionWorker CreateWithInterval(TimeSpan interval, Action action) => new IntervalActionWorker(action, interval);
    }
}
