namespace Eco.Shared.Concurrent
{
    using System.Threading;

    /// <summary>A flag that can be set once, by one thread. A struct, so an unassigned field is a clear flag.</summary>
    public struct ConcurrentFlag
    {
        int value;

        /// <summary>Sets the flag; true only for the call that set it.</summary>
        public bool TrySet() => Interlocked.Exchange(ref this.value, 1) == 0;
    }
}
