namespace Eco.Plugins.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.Messaging.Notifications;
    using Eco.Shared.Authentication;
    using Eco.Shared.Localization;
    using Eco.Shared.Networking;
    using Eco.Shared.Utils;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// One connected game client: its login session, the player it looks through once logged in, and the calls the
    /// server sent it. Calls from the client arrive through <see cref="ReceiveRPC"/>.
    /// </summary>
    public class Client : INetClient
    {
        static readonly Lazy<Dictionary<string, MethodInfo>> Handlers = new Lazy<Dictionary<string, MethodInfo>>(() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name.StartsWith("Eco", StringComparison.Ordinal))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                .Where(m => m.IsDefined(typeof(RPCAttribute)) && m.GetParameters().FirstOrDefault()?.ParameterType == typeof(Client))
                .GroupBy(m => m.Name).ToDictionary(g => g.Key, g => g.First()));

        readonly List<(string Method, object[] Args)> sent = new List<(string, object[])>();

        public bool Connected { get; private set; } = true;
        public LoginSession Session { get; private set; }
        /// <summary>The player the client plays, once its session is active.</summary>
        public Player Observer { get; private set; }
        public string Username => this.Session?.username;
        /// <summary>The game port's connection the client came through; null for a client made in-process.</summary>
        internal ClientConnection Connection { get; set; }

        /// <summary>The calls sent to a client made in-process, oldest first; a connected client's go out through its connection.</summary>
        public IReadOnlyList<(string Method, object[] Args)> SentRPCs { get { lock (this.sent) return this.sent.ToArray(); } }

        /// <summary>Set each time the server sends the client something.</summary>
        public AutoResetEvent ClientUpdateEvent { get; } = new AutoResetEvent(false);

        public void RPC(string method, params object[] args)
        {
            if (!this.Connected) return;
            if (this.Connection != null) this.Connection.Send(method, args);
            else lock (this.sent) this.sent.Add((method, args));
            this.ClientUpdateEvent.Set();
        }

        /// <summary>Runs the [RPC] method the client called, with its arguments; returns what the method returns.</summary>
        public object ReceiveRPC(string method, params object[] args)
        {
            if (!this.Connected) throw new InvalidOperationException("The client is disconnected.");
            if (!Handlers.Value.TryGetValue(method, out var handler)) throw new MissingMethodException($"There is no RPC '{method}'.");
            // Arguments that come as JSON through the connection are read as the handler's parameter types.
            var types = handler.GetParameters().Skip(1).Select(p => p.ParameterType).ToArray();
            args = args.Select((arg, i) => arg is JToken json && i < types.Length ? json.ToObject(types[i]) : arg).ToArray();
            try { return handler.Invoke(null, new object[] { this }.Concat(args).ToArray()); }
            catch (TargetInvocationException e) when (e.InnerException != null) { throw e.InnerException; }
        }

        /// <summary>Logs the session's user in: the user is found or made, with the Twitch channel of the session, gets a player, and the client plays it.</summary>
        public void ActivateSession(LoginSession session)
        {
            var user = UserManager.GetOrCreateUser(session.user_id, null, session.username)
                ?? throw new InvalidOperationException($"No user for session {session.username}.");
            this.Session = session;
            user.TwitchId = session.twitch_id;
            user.Client = this;
            UserManager.LogIn(user);
            this.Observer = user.Player;
            user.OnNotification.Add(this.Notify);
            Log.WriteLine(Localizer.Do($"{user.Name} logged in."));
        }

        /// <summary>Ends the connection, telling the client why, and takes its user out of the world.</summary>
        public void Disconnect(LocString reason)
        {
            if (!this.Connected) return;
            this.RPC("Disconnect", (string)reason);
            this.Connected = false;
            this.Connection?.Close();
            var user = this.Observer?.User;
            if (user != null)
            {
                user.OnNotification.Remove(this.Notify);
                UserManager.LogOut(user);
                user.Client = null;
            }
            this.Observer = null;
            NetworkServer.Obj?.Remove(this);
        }

        /// <summary>Passes a message that reached the user on to the client, to show it.</summary>
        void Notify(Notification notification) => this.RPC("Notification", (string)notification.Text, notification.Category.ToString(), notification.Style.ToString());
    }
}
