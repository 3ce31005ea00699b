namespace Eco.Plugins.Networking
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>
    /// The game server's network: listens on <see cref="NetworkConfig.GameServerPort"/> for game
    /// clients. It starts first, so a port held by another program stops the start with an <see cref="AddressTakenError"/>.
    /// Once every plugin is initialized it accepts the clients, each through a <see cref="ClientConnection"/>.
    /// </summary>
    [Priority(-100)]
    public class NetworkManager : Singleton<NetworkManager>, IServerPlugin, IInitializablePlugin, IThreadedPlugin, IShutdownablePlugin, IGUIPlugin, IConfigurablePlugin, IEditablePlugin, IHasDisplayTabs, IDisplayTab
    {
        readonly PluginConfig<NetworkConfig> config = new PluginConfig<NetworkConfig>("Network");
        TcpListener listener;

        public static NetworkConfig Config => Obj.config.Config;

        /// <summary>The id of this server, as game clients and backends know it.</summary>
        public static Guid ServerID => Config.ID;

        /// <summary>The server's player counts and the time left until the meteor hits.</summary>
        public static ServerInfo GetServerInfo() => ServerInfo.Now();

        public IPluginConfig PluginConfig => this.config;
        public ThreadSafeAction<object, string> ParamChanged { get; set; } = new ThreadSafeAction<object, string>();
        public object GetEditObject() => this.config.Config;

        /// <summary>Keeps an edit from the server window; a new port or address is used from the next start.</summary>
        public void OnEditObjectChanged(object o, string param) => this.config.Save();

        public string GetDisplayText() => this.GetStatus();

        public string GetStatus()   => this.listener == null ? Localizer.DoStr("Not listening") : Localizer.Do($"Listening on {this.listener.LocalEndpoint}");
        public string GetCategory() => Localizer.DoStr("Network");
        public override string ToString() => Localizer.DoStr("Network");

        public void Initialize(TimedTask timer)
        {
            var address = string.IsNullOrEmpty(Config.IPAddress) ? IPAddress.Any : IPAddress.Parse(Config.IPAddress);
            var listener = new TcpListener(address, Config.GameServerPort);
            // Connections the server closed linger on the port for a while; a restart may still listen on it. A port
            // another program listens on stays refused.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try
            {
                listener.Start();
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse || e.SocketErrorCode == SocketError.AccessDenied)
            {
                throw new AddressTakenError(this, Localizer.Do($"Port {Config.GameServerPort} is already in use."), e);
            }
            this.listener = listener;
            Log.WriteLine(Localizer.Do($"Game server listening on {listener.LocalEndpoint}"));
        }

        public void Run() => Task.Run(() => this.AcceptClientsAsync(this.listener));

        async Task AcceptClientsAsync(TcpListener listener)
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = await listener.AcceptTcpClientAsync(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                _ = new ClientConnection(tcp).ServeAsync();
            }
        }

        public Task ShutdownAsync()
        {
            this.listener?.Stop();
            this.listener = null;
            foreach (var client in NetworkServer.Obj?.Clients ?? new Client[0]) client.Disconnect(Localizer.DoStr("The server stopped."));
            return Task.CompletedTask;
        }
    }
}
