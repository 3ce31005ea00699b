namespace Eco.Plugins.Networking
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>Settings of the game server's network (Configs/Network.eco).</summary>
    public class NetworkConfig
    {
        /// <summary>The TCP port game clients connect to.</summary>
        [Range(1, 65535)]
        public int GameServerPort { get; set; } = 3000;

        /// <summary>The address the game server listens on; all of this machine's when empty.</summary>
        public string IPAddress { get; set; } = "";

        public Guid ID { get; set; } = Guid.NewGuid();
        public string Description { get; set; } = "";
        public string DetailedDescription { get; set; } = "";
    }
}
