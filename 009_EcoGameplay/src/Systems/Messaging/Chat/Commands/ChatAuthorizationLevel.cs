namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    /// <summary>Who may run a chat command.</summary>
    public enum ChatAuthorizationLevel
    {
        /// <summary>Every user.</summary>
        User = 0,
        /// <summary>Developers.</summary>
        DevTier = 1,
        /// <summary>Developers of the game's team.</summary>
        DevEcoTeam = 2,
        /// <summary>Server admins.</summary>
        Admin = 9,
        /// <summary>Developers and server admins.</summary>
        DevOrAdmin = 10,
    }
}
