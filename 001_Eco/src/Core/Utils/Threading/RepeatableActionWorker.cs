namespace Eco.Core.Utils.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Eco.Shared.Utils;

    /// <summary>
    /// Runs an action on its own thread, again each <see cref="Interval"/> until it is shut down
    /// (or once, when not repeatable). An exception in the action is logged and the next run goes on.
    /// </summary>
    public class RepeatableActionWorker : IWorker
    {
        readonly Func<CancellationToken, Task> action;
        readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        Task running = Task.CompletedTask;

        public TimeSpan Interval   { get; }
        public bool     Repeatable { get; }
        public string   Name       { get; set; }

        public RepeatableActionWorker(Func<CancellationToken, Task> action, TimeSpan interval, bool repeatable = true)
        {
            this.action     = action;
            this.Interval   = interval;
            this.Repeatable = repeatable;
            this.Name       = action.Method.DeclaringType?.Name + "." + action.Method.Name;
        }

        public void Start(ThreadPriorityTaskFactory factory = null) => this.running = (factory ?? ThreadPriorityTaskFactory.Normal).StartNew(this.Name, this.RunAsync);

        async Task RunAsync()
        {
            var token = this.cancellation.Token;
            do
            {
                try { await this.action(token); }
                catch (OperationCanceledException) when (token.IsCancellationRequested) { return; }
                catch (Exception e) { Log.WriteError(new Shared.Localization.LocString($"Worker {this.Name} failed"), e); }
                if (!this.Repeatable) return;
                try { await Task.Delay(this.Interval, token); }
                catch (OperationCanceledException) { return; }
            }
            while (!token.IsCancellationRequested);
        }

        /// <summary>Stops repeating and waits for a run in progress to end.</summary>
        public async Task ShutdownAsync()
        {
            this.cancellation.Cancel();
            try { await this.running; }
            catch (Exception e) { Log.WriteError(new Shared.Localization.LocString($"Worker {this.Name} failed"), e); }
        }
    }
}
