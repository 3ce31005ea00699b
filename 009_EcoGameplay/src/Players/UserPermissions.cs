namespace Eco.Gameplay.Players
{
    /// <summary>Who may play on the server.</summary>
    public class UserPermissions
    {
        /// <summary>Users banned from the server.</summary>
        public UserIDList BlackList { get; set; } = new UserIDList();
    }
}
