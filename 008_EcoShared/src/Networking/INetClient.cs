namespace Eco.Shared.Networking
{
    /// <summary>
    /// A connected client that messages and serialized values are meant for.
    /// </summary>
    public interface INetClient
    {
        /// <summary>Whether the client is still connected.</summary>
        bool Connected { get; }

        /// <summary>Sends the client a call of <paramref name="method"/> with the arguments.</summary>
        void RPC(string method, params object[] args);
    }
}
