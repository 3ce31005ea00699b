namespace Eco.Gameplay.Players
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A list of users in a setting, each written as their account id or name.</summary>
    public class UserIDList
    {
        public List<string> Collection { get; set; } = new List<string>();

        public bool Contains(User user) => user != null && this.Collection.Any(entry =>
            entry == user.StrangeId || entry == user.SteamId || string.Equals(entry, user.Name, StringComparison.OrdinalIgnoreCase));
    }
}
