namespace Eco.Core.Utils.Threading
{
    using System;
    using System.Threading.Tasks;

    /// <summary>A worker that runs an action now and then once per interval, stopped without waiting.</summary>
    public class IntervalActionWorker : RepeatableActionWorker
    {
        public IntervalActionWorker(Action action, TimeSpan interval) : base(_ => { action(); return Task.CompletedTask; }, interval)
        {
            this.Name = action.Method.DeclaringType?.Name + "." + action.Method.Name;
        }

        public void Start() => this.Start(null);

        /// <summary>Stops repeating; a run in progress ends by itself.</summary>
        public void Shutdown() => _ = this.ShutdownAsync();
    }
}
