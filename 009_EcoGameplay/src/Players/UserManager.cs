namespace Eco.Gameplay.Players
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>The server's users: saved with the world under Storage/Users.json, with their settings in Configs/Users.eco.</summary>
    public class UserManager : Singleton<UserManager>, IServerPlugin, ISaveablePlugin
    {
        public const string StorageKey = "Users";

        readonly List<User> users;
        readonly PluginConfig<UserConfig> config = new PluginConfig<UserConfig>(StorageKey);

        public UserManager()
        {
            this.users = StorageManager.LoadOrCreate<List<User>>(StorageKey);
        }

        public static UserConfig Config => Obj.config.Config;
        /// <summary>Whether a user needs an account id to be created; off for server-side test users.</summary>
        public static bool RequireAuthentication { get; set; } = true;
        public static ThreadSafeAction<User> OnUserLoggedIn { get; } = new ThreadSafeAction<User>();
        public static ThreadSafeAction<User> OnUserLoggedOut { get; } = new ThreadSafeAction<User>();

        public static IReadOnlyList<User> Users { get { lock (Obj.users) return Obj.users.ToArray(); } }
        public static IEnumerable<User> OnlineUsers => Users.Where(user => user.LoggedIn);
        /// <summary>The online users whose Twitch channel the server has subscribed.</summary>
        public static IEnumerable<User> TwitchUsers => OnlineUsers.Where(user => user.TwitchId.IsSet() && user.Player?.TwitchEnabledOnServer == true);
        public static int TwitchStreamerCount => TwitchUsers.Count();

        public string GetStatus()   => Localizer.Do($"{Users.Count} users, {OnlineUsers.Count()} online.");
        public string GetCategory() => Localizer.DoStr("Users");
        public void SaveAll() { lock (this.users) StorageManager.Obj.MarkDirty(this.users); }

        public static User FindUserByName(string name) => Users.FirstOrDefault(user => string.Equals(user.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The user with the account id (or, lacking one, the name), created when new; null when an account id is required but missing.</summary>
        public static User GetOrCreateUser(string strangeId, string steamId, string name)
        {
            if (RequireAuthentication && !strangeId.IsSet() && !steamId.IsSet())
            {
                Log.WriteWarningLine(Localizer.Do($"User {name} has no account id and authentication is required."));
                return null;
            }
            lock (Obj.users)
            {
                var user = Obj.users.FirstOrDefault(u => strangeId.IsSet() ? u.StrangeId == strangeId : steamId.IsSet() ? u.SteamId == steamId : u.StrangeId == null && u.SteamId == null && u.Name == name);
                if (user != null) return user;
                user = new User { Id = Obj.users.Count == 0 ? 1 : Obj.users.Max(u => u.Id) + 1, StrangeId = strangeId, SteamId = steamId, Name = name };
                // A new user starts standing on the ground in the middle of the world.
                if (World.World.Exists) user.Position = World.World.GetTopGroundPos(new Vector2i(World.World.VoxelSize.x / 2, World.World.VoxelSize.z / 2)) + Vector3i.Up;
                Obj.users.Add(user);
                StorageManager.Obj.MarkDirty(Obj.users);
                Log.WriteLine(Localizer.Do($"Created user {name} ({user.Id})."));
                return user;
            }
        }

        /// <summary>
        /// The user an API token stands for. The admin API token of the config (whatever its type) stands for the first
        /// configured admin who is a user here; tokens of the cloud sign-in service are not checked by this server.
        /// </summary>
        public ValResult<User> VerifyAndLookUpUser(string serverId, string authToken, string tokenType)
        {
            if (!Config.APIAdminAuthToken.IsSet() || authToken != Config.APIAdminAuthToken)
                return new ValResult<User>(Localizer.Do($"The {tokenType} token is not valid for server {serverId}."));
            var admin = Config.Admins.Select(FindUserByName).FirstOrDefault(user => user != null);
            return admin != null ? new ValResult<User>(admin) : ValResult<User>.LocalizeStr("No admin of the config is a user on this server.");
        }

        /// <summary>Marks the user online, with a player in the world, as a client's session does when it enters.</summary>
        public static void LogIn(User user)
        {
            if (user.LoggedIn) return;
            if (user.Player == null) new Player(user, 30);
            user.LoggedIn = true;
            user.EnteredWorld = true;
            user.OnLogin.Invoke(user);
            OnUserLoggedIn.Invoke(user);
        }

        /// <summary>Takes the user out of the world.</summary>
        public static void LogOut(User user)
        {
            if (!user.LoggedIn) return;
            user.LoggedIn = false;
            user.EnteredWorld = false;
            user.Player = null;
            user.OnLogOut.Invoke(user);
            OnUserLoggedOut.Invoke(user);
        }
    }
}
