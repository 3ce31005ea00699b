namespace Eco.Core.Utils.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Starts long-running work on a thread of its own at a given priority.</summary>
    public class ThreadPriorityTaskFactory
    {
        public static readonly ThreadPriorityTaskFactory Normal      = new ThreadPriorityTaskFactory(ThreadPriority.Normal);
        public static readonly ThreadPriorityTaskFactory BelowNormal = new ThreadPriorityTaskFactory(ThreadPriority.BelowNormal);

        readonly ThreadPriority priority;

        public ThreadPriorityTaskFactory(ThreadPriority priority) { this.priority = priority; }

        /// <summary>
        /// Runs <paramref name="work"/> on a new background thread; the task ends with the work. What awaits the task goes on
        /// elsewhere, not on this thread, which ends (and may be aborted at process exit) once the work is done.
        /// </summary>
        public Task StartNew(string name, Func<Task> work)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var thread = new Thread(() =>
            {
                try { work().GetAwaiter().GetResult(); done.SetResult(true); }
                catch (OperationCanceledException) { done.SetResult(false); }
                catch (Exception e) { done.SetException(e); }
            }) { IsBackground = true, Name = name, Priority = this.priority };
            thread.Start();
            return done.Task;
        }
    }
}
