namespace Eco.Core.Utils.IO
{
    using System.Collections.Concurrent;
    using System.IO;

    /// <summary>Reuses memory streams for serialization, so each save doesn't allocate new buffers.</summary>
    public static class StreamPool
    {
        static ConcurrentBag<MemoryStream> pool = new ConcurrentBag<MemoryStream>();

        /// <summary>Starts with an empty pool; <paramref name="preallocate"/> fills it with one stream per processor.</summary>
        public static void Initialize(bool preallocate)
        {
            pool = new ConcurrentBag<MemoryStream>();
            if (preallocate)
                for (var i = 0; i < System.Environment.ProcessorCount; i++) pool.Add(new MemoryStream());
        }
    }
}
