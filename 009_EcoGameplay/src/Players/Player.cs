namespace Eco.Gameplay.Players
{
    using System;
    using System.Numerics;
    using Eco.Gameplay.Systems.Chat;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Services;

    /// <summary>A user's presence in the world while logged in; the server can create one for a user without a client.</summary>
    public class Player : IChatClient
    {
        public Player(User user, int viewDistance)
        {
            this.User = user;
            this.ViewDistance = viewDistance;
            user.Player = this;
        }

        public User User { get; }
        public string Name => this.User.Name;
        /// <summary>How far around the player, in blocks, the world is kept in view.</summary>
        public int ViewDistance { get; }

        public void SetPosition(Vector3 position) => this.User.Position = position;
        public void SetPosition(Vector3i position) => this.SetPosition(new Vector3(position.x, position.y, position.z));

        public void Msg(LocString message, NotificationStyle style = NotificationStyle.Chat) => this.User.Msg(message, style);
        public void MsgLoc(FormattableString message) => this.User.MsgLoc(message);
        public void ErrorLoc(FormattableString message) => this.User.ErrorLoc(message);
    }
}
