namespace Eco.Core.Utils.IO
{
    using System.Collections.Concurrent;
    using System.IO;

    /// <summary>Reuses memory streams for serialization, so each save doesn't allocate new buffers.</summary>
    public static class StreamPool
    {
        static ConcurrentBag<MemoryStream> pool = new ConcurrentBag<MemoryStream>();

        /// <summary>Starts with an empty pool; <paramref name="trackLeaks"/> is not used by this pool.</summary>
        public static void Initialize(bool trackLeaks) => pool = new ConcurrentBag<MemoryStream>();
    }
}
