namespace Eco.Core.Systems
{
    using Eco.Core.Utils;
    using Eco.Shared.Networking;

    /// <summary>The events of a <see cref="Registrar{T}"/>: each gets the registrar and the object.</summary>
    public class RegistrarCallbacks
    {
        public ThreadSafeAction<INetObject, object> OnAdd { get; } = new ThreadSafeAction<INetObject, object>();
        public ThreadSafeAction<INetObject, object> OnRemove { get; } = new ThreadSafeAction<INetObject, object>();
    }
}
