namespace Eco.Gameplay.Players
{
    using System.Collections.Generic;

    /// <summary>The users' settings, in Configs/Users.eco.</summary>
    public class UserConfig
    {
        /// <summary>Names of the users who are server admins.</summary>
        public List<string> Admins { get; set; } = new List<string>();

        /// <summary>Names of the users who are developers.</summary>
        public List<string> Devs { get; set; } = new List<string>();

        /// <summary>The token that admin tools present to the server's API.</summary>
        public string APIAdminAuthToken { get; set; } = string.Empty;

        public UserPermissions UserPermission { get; set; } = new UserPermissions();

        /// <summary>Whether the web API's debug calls may be made.</summary>
        public bool AllowDebugCalls { get; set; }
    }
}
