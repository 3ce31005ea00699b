namespace Eco.Gameplay.Players
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Eco.Core.Properties;
    using Eco.Core.Utils;
    using Eco.Gameplay.Rooms;
    using Eco.Gameplay.Skills;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Systems.Chat;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;
    using Eco.Gameplay.Systems.Messaging.Notifications;
    using Eco.Shared.Localization;
    using Eco.Shared.Networking;
    using Eco.Shared.Services;
    using Newtonsoft.Json;

    /// <summary>A user of the server, saved with the world: name, inventory and position. While logged in, they have a <see cref="Player"/>.</summary>
    public class User : IChatClient
    {
        const int KeptNotifications = 100;
        readonly List<Notification> notifications = new List<Notification>();

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The id of the account the user signed in with; null for a user made on the server.</summary>
        public string StrangeId { get; set; }
        public string SteamId { get; set; }
        /// <summary>The id of the user's Twitch channel, when they linked one.</summary>
        public string TwitchId { get; set; }
        public Vector3 Position { get; set; }
        public UserInventory Inventory { get; set; } = new UserInventory();
        public Food.Stomach Stomach { get; set; } = new Food.Stomach();

        [JsonIgnore] public Player Player { get; internal set; }
        /// <summary>The game client the user is connected with; null for a user on the server only.</summary>
        [JsonIgnore] public INetClient Client { get; set; }
        /// <summary>The user's windows in their client.</summary>
        [JsonIgnore] public UserUI UserUI { get; } = new UserUI();
        [JsonIgnore] public bool LoggedIn { get; internal set; }
        /// <summary>Whether the user stands in the world with their player.</summary>
        [JsonIgnore] public bool EnteredWorld { get; internal set; }
        /// <summary>The talents the user picked.</summary>
        public Talentset Talentset { get; set; } = new Talentset();
        /// <summary>The status lines shown on the user's screen.</summary>
        [JsonIgnore] public UserDisplay UserDisplay { get; }
        /// <summary>The room the user stands in, as of their last move.</summary>
        [JsonIgnore] public Room CurrentRoom { get => this.currentRoom; internal set { if (this.currentRoom == value) return; this.currentRoom = value; this.FirePropertyChanged(nameof(this.CurrentRoom)); } }
        Room currentRoom;

        public User() { this.UserDisplay = new UserDisplay(this); }

        [JsonIgnore] public ThreadSafeAction<User> OnLogin { get; } = new ThreadSafeAction<User>();
        [JsonIgnore] public ThreadSafeAction<User> OnLogOut { get; } = new ThreadSafeAction<User>();
        /// <summary>Raised for each message that reaches the user, for the client to show it.</summary>
        [JsonIgnore] public ThreadSafeAction<Notification> OnNotification { get; } = new ThreadSafeAction<Notification>();

        [JsonIgnore] public bool IsAdmin => UserManager.Config.Admins.Contains(this.Name, StringComparer.OrdinalIgnoreCase);
        [JsonIgnore] public bool IsDev => UserManager.Config.Devs.Contains(this.Name, StringComparer.OrdinalIgnoreCase);
        [JsonIgnore] public bool IsAdminOrDev => this.IsAdmin || this.IsDev;

        /// <summary>The latest messages the user received, oldest first.</summary>
        [JsonIgnore] public IReadOnlyList<Notification> Notifications { get { lock (this.notifications) return this.notifications.ToArray(); } }

        /// <summary>Whether the user may run commands of <paramref name="level"/>.</summary>
        public bool IsAuthorized(ChatAuthorizationLevel level)
        {
            switch (level)
            {
                case ChatAuthorizationLevel.User:       return true;
                case ChatAuthorizationLevel.Admin:      return this.IsAdmin;
                case ChatAuthorizationLevel.DevOrAdmin: return this.IsAdminOrDev;
                default:                                return this.IsDev;
            }
        }

        public void Msg(LocString message, NotificationStyle style = NotificationStyle.Chat) => NotificationManager.ServerMessageToPlayer(message, this, NotificationCategory.Chat, style);
        public void MsgLoc(FormattableString message) => this.Msg(Localizer.Do(message));
        public void MsgLocStr(string message) => this.Msg(Localizer.DoStr(message));
        public void ErrorLoc(FormattableString message) => this.Msg(Localizer.Do(message), NotificationStyle.Error);

        /// <summary>Keeps a message that reached the user and hands it to whoever shows it.</summary>
        internal void Receive(Notification notification)
        {
            lock (this.notifications)
            {
                this.notifications.Add(notification);
                if (this.notifications.Count > KeptNotifications) this.notifications.RemoveAt(0);
            }
            this.OnNotification.Invoke(notification);
        }

        public override string ToString() => this.Name;
    }
}
