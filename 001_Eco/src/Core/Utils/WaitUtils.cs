namespace Eco.Core.Utils
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;

    public static class WaitUtils
    {
        /// <summary>Polls <paramref name="get"/> every <paramref name="poll"/> until it gives something; null once <paramref name="timeout"/> has passed.</summary>
        public static async Task<T> WaitForObject<T>(Func<T> get, TimeSpan timeout, TimeSpan poll, CancellationToken token) where T : class
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var value = get();
                if (value != null || watch.Elapsed >= timeout) return value;
                await Task.Delay(poll, token);
            }
        }

        /// <summary>Polls <paramref name="condition"/> every <paramref name="poll"/> until it holds; false once <paramref name="timeout"/> has passed.</summary>
        public static async Task<bool> WaitForCondition(Func<bool> condition, TimeSpan timeout, TimeSpan poll, CancellationToken token) =>
            await WaitForObject(() => condition() ? new object() : null, timeout, poll, token) != null;
    }
}
