/*
 * Turns a wait handle into an awaitable task through a one-shot thread-pool wait, which is
 * unregistered once the task completes.
 */
namespace Eco.Core.Utils.Async
{
    using System.Threading;
    using System.Threading.Tasks;

    public static class AsyncFactory
    {
        /// <summary>A task that completes when the handle is signalled.</summary>
        public static Task FromWaitHandle(WaitHandle handle)
        {
            var done = new TaskCompletionSource<bool>();
            var registration = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) => done.TrySetResult(true), null, Timeout.Infinite, true);
            // Unregistering frees the pool's wait registration after the single signal.
            done.Task.ContinueWith(_ => registration.Unregister(null));
            return done.Task;
        }
    }
}
