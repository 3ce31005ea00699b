namespace Eco.Gameplay.Players
{
    /// <summary>Calls the server makes on a player's client.</summary>
    public static class PlayerRPCs
    {
        /// <summary>Calls <paramref name="method"/> on the player's client; nothing happens for a player without a connected client.</summary>
        public static void ClientRPC(Player player, string method, params object[] args)
        {
            var client = player?.Client;
            if (client != null && client.Connected) client.RPC("Player." + method, args);
        }
    }
}
