namespace Eco.Gameplay.Systems.TextLinks
{
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;

    public static class UILinkExtensions
    {
        /// <summary>The user's name marked up as a link to them.</summary>
        public static string UILink(this User user) => $"<link=\"User:{user.Id}\">{user.Name}</link>";

        /// <summary>The object's name marked up as a link to it.</summary>
        public static string UILink(this WorldObject obj) => $"<link=\"WorldObject:{obj.ID}\">{obj.GetType().Name}</link>";
    }
}
