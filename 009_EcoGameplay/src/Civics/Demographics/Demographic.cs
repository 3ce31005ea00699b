/*
 * A proposable listing users. Election.Vote checks a voter against UserSet, which exposes the same
 * list.
 */
namespace Eco.Gameplay.Civics.Demographics
{
    using System.Collections.Generic;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;

    /// <summary>A named group of users.</summary>
    [LocDisplayName("Demographic")]
    public class Demographic : Proposable
    {
        public List<User> Members { get; set; } = new List<User>();

        public IEnumerable<User> UserSet => this.Members;
    }
}
