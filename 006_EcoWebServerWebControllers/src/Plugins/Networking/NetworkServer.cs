namespace Eco.Plugins.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>The game clients connected to the server.</summary>
    public class NetworkServer : Singleton<NetworkServer>, IServerPlugin
    {
        readonly List<Client> clients = new List<Client>();

        public IReadOnlyList<Client> Clients { get { lock (this.clients) return this.clients.ToArray(); } }

        public string GetStatus()   => Localizer.Do($"{this.Clients.Count} clients connected.");
        public string GetCategory() => Localizer.DoStr("Network");

        /// <summary>Takes in a newly connected client, which talks through <paramref name="connection"/> when it came through the game port.</summary>
        public Client Connect(ClientConnection connection = null)
        {
            var client = new Client { Connection = connection };
            lock (this.clients) this.clients.Add(client);
            return client;
        }

        internal void Remove(Client client) { lock (this.clients) this.clients.Remove(client); }

        /// <summary>The connected client logged in as <paramref name="username"/>; null when there is none.</summary>
        public Client GetClient(string username) => this.Clients.FirstOrDefault(c => string.Equals(c.Username, username, StringComparison.OrdinalIgnoreCase));
    }
}
