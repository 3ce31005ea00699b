namespace Eco.Shared.Networking
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// A server object that clients know by its type name and that calls methods on them. A call is sent as
    /// "Type.method"; an <see cref="Action"/> among the arguments is the callback, run once the call is delivered.
    /// </summary>
    public abstract class NetObjectController : INetObject
    {
        /// <summary>The name clients know this object by.</summary>
        protected abstract string Type { get; }

        /// <summary>Calls <paramref name="method"/> on the client; nothing is sent to a client that is gone.</summary>
        public void RPC(string method, INetClient client, params object[] args)
        {
            if (client == null || !client.Connected) return;
            client.RPC($"{this.Type}.{method}", args.Where(arg => !(arg is Action)).ToArray());
            args.OfType<Action>().ToList().ForEach(callback => callback());
        }

        /// <summary>Calls <paramref name="method"/> on the client and completes once it is delivered.</summary>
        public Task RPCAsync(string method, INetClient client, params object[] args) => Task.Run(() => this.RPC(method, client, args));
    }
}
