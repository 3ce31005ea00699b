namespace Eco.Gameplay.Players
{
    using System;
    using System.Linq;
    using System.Numerics;
    using ConcurrentCollections;
    using Eco.Core.Utils;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Rooms;
    using Eco.Gameplay.Systems.Chat;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Shared.Services;
    using Quaternion = Eco.Shared.Math.Quaternion;

    /// <summary>A user's presence in the world while logged in; the server can create one for a user without a client.</summary>
    public class Player : IChatClient
    {
        public Player(User user, int viewDistance)
        {
            this.User = user;
            this.ViewDistance = viewDistance;
            user.Player = this;
        }

        /// <summary>Raised when a player turns their Twitch integration on or off.</summary>
        public static ThreadSafeAction<User, bool> OnTwitchEnableStateChange { get; } = new ThreadSafeAction<User, bool>();

        public User User { get; }
        /// <summary>The client the player plays with; null for a player the server made.</summary>
        public INetClient Client => this.User.Client;
        public string Name => this.User.Name;
        public string DisplayName => this.User.Name;
        public Quaternion Rotation { get; private set; } = Quaternion.Identity;
        public bool Flying { get; private set; }
        /// <summary>Whether the player asked for their Twitch integration.</summary>
        public bool TwitchEnabled { get; private set; }
        /// <summary>Whether the server has the player's Twitch channel subscribed.</summary>
        public bool TwitchEnabledOnServer { get; private set; }
        /// <summary>How far around the player, in blocks, the world is kept in view.</summary>
        public int ViewDistance { get; }

        /// <summary>Raised with the plot the player left when they move onto another plot.</summary>
        public ThreadSafeAction<PlotPos> OnChangedPlotPosition { get; } = new ThreadSafeAction<PlotPos>();

        /// <summary>The world objects in the player's view, which their client is kept up to date on; refreshed as the player moves.</summary>
        public ConcurrentHashSet<WorldObject> MonitoredObjects { get; } = new ConcurrentHashSet<WorldObject>();

        public void SetPosition(Vector3 position)
        {
            var previousPlot = this.PlotPos();
            this.User.Position = position;
            var inView = WorldObjectManager.All.Where(obj => Math.Abs(obj.Position.X - position.X) <= this.ViewDistance && Math.Abs(obj.Position.Z - position.Z) <= this.ViewDistance).ToList();
            foreach (var obj in this.MonitoredObjects.Except(inView).ToList()) this.MonitoredObjects.TryRemove(obj);
            foreach (var obj in inView) this.MonitoredObjects.Add(obj);
            this.User.CurrentRoom = RoomData.Obj?.GetRoom((Vector3i)position);
            if (previousPlot != this.PlotPos()) this.OnChangedPlotPosition.Invoke(previousPlot);
        }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.SetPosition(position);
            this.Rotation = rotation;
        }

        public void SetFlying(bool flying) => this.Flying = flying;

        /// <summary>Turns the player's Twitch integration on or off, as their client asks.</summary>
        public void SetTwitchEnabled(bool enabled)
        {
            if (this.TwitchEnabled == enabled) return;
            this.TwitchEnabled = enabled;
            OnTwitchEnableStateChange.Invoke(this.User, enabled);
        }

        /// <summary>Records whether the server subscribed the player's Twitch channel.</summary>
        public void SetTwitchEnabledOnServer(bool enabled) => this.TwitchEnabledOnServer = enabled;

        public void SetPosition(Vector3i position) => this.SetPosition(new Vector3(position.x, position.y, position.z));

        public void Msg(LocString message, NotificationStyle style = NotificationStyle.Chat) => this.User.Msg(message, style);
        public void MsgLoc(FormattableString message) => this.User.MsgLoc(message);
        public void ErrorLoc(FormattableString message) => this.User.ErrorLoc(message);
    }
}
