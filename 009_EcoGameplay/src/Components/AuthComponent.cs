namespace Eco.Gameplay.Components
{
    using System.Collections.Generic;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;

    /// <summary>Who may use a world object: its owner, and the users the owner let in.</summary>
    public class AuthComponent : WorldObjectComponent
    {
        /// <summary>Users besides the owner who may use the object.</summary>
        public HashSet<User> UsersWithConsumerAccess { get; } = new HashSet<User>();

        /// <summary>Whether <paramref name="user"/> may use the object.</summary>
        public bool CanUse(User user) => this.Owners == null || this.Owners == user || this.UsersWithConsumerAccess.Contains(user);
    }
}
