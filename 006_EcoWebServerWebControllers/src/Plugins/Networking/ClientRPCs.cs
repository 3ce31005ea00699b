namespace Eco.Plugins.Networking
{
    using System;
    using System.Threading.Tasks;
    using Eco.Gameplay.Systems.Messaging.Chat;
    using Eco.Shared.Authentication;
    using Eco.Shared.IoC;
    using Eco.Shared.Localization;
    using Eco.Shared.Networking;
    using Eco.Shared.Utils;

    /// <summary>The calls a player's game client makes: logging in, chatting, turning Twitch on or off. Actors log in with AuthorizeActor.</summary>
    public static class ClientRPCs
    {
        /// <summary>
        /// Logs the player in with the session and enters the world. The session's token is not checked: the sign-in
        /// service that issues it is not reached. A session without a name, or with the actors' token type, is refused.
        /// </summary>
        [RPC]
        public static void Login(Client client, LoginSession session)
        {
            if (session == null || !session.username.IsSet() || session.auth_token_type == "actor")
            {
                client.Disconnect(Localizer.DoStr("Invalid session."));
                return;
            }
            client.ActivateSession(session);
        }

        /// <summary>A chat line the player typed: a command runs, any other line is said to everyone online.</summary>
        [RPC]
        public static Task Chat(Client client, string line) =>
            ServiceHolder<IChatManager>.Obj.ReceiveChatAsync(client.Observer?.User ?? throw new InvalidOperationException("Log in first."), line);

        /// <summary>Turns the player's Twitch integration on or off, for the Twitch channel of their login.</summary>
        [RPC]
        public static void SetTwitchEnabled(Client client, bool enabled) => (client.Observer ?? throw new InvalidOperationException("Log in first.")).SetTwitchEnabled(enabled);
    }
}
