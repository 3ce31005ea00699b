namespace Eco.Core.Utils
{
    using Eco.Shared.Networking;

    /// <summary>What runs when an entry is added to or removed from a tracked list: the object that did it (or null) and the entry.</summary>
    public class TrackingCallbacks
    {
        public ThreadSafeAction<INetObject, object> OnAdd    { get; } = new ThreadSafeAction<INetObject, object>();
        public ThreadSafeAction<INetObject, object> OnRemove { get; } = new ThreadSafeAction<INetObject, object>();
    }
}
