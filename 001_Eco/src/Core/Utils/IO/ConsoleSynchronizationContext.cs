namespace Eco.Core.Utils.IO
{
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>
    /// Runs console output on one thread, in the order it is posted, so lines from many threads
    /// don't interleave. Before <see cref="Start"/> and after <see cref="Shutdown"/> work runs on the caller.
    /// </summary>
    public class ConsoleSynchronizationContext : SynchronizationContext
    {
        public static ConsoleSynchronizationContext Instance { get; } = new ConsoleSynchronizationContext();

        readonly BlockingCollection<(SendOrPostCallback callback, object state, ManualResetEventSlim done)> queue = new BlockingCollection<(SendOrPostCallback, object, ManualResetEventSlim)>();
        Thread thread;

        public void Start()
        {
            lock (this.queue)
            {
                if (this.thread != null) return;
                this.thread = new Thread(this.Run) { IsBackground = true, Name = "Console" };
                this.thread.Start();
            }
        }

        void Run()
        {
            foreach (var (callback, state, done) in this.queue.GetConsumingEnumerable())
            {
                try { callback(state); }
                catch { }
                done?.Set();
            }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            if (!this.TryQueue(callback, state, null)) callback(state);
        }

        /// <summary>Runs the callback after everything posted before it, and returns when it has run.</summary>
        public override void Send(SendOrPostCallback callback, object state)
        {
            if (Thread.CurrentThread == this.thread) { callback(state); return; }
            using var done = new ManualResetEventSlim();
            if (this.TryQueue(callback, state, done)) done.Wait();
            else callback(state);
        }

        bool TryQueue(SendOrPostCallback callback, object state, ManualResetEventSlim done)
        {
            if (this.thread == null || this.queue.IsAddingCompleted) return false;
            try { this.queue.Add((callback, state, done)); return true; }
            catch (System.InvalidOperationException) { return false; }
        }

        /// <summary>Writes what is queued and stops the console thread.</summary>
        public void Shutdown()
        {
            this.queue.CompleteAdding();
            this.thread?.Join();
        }
    }
}
