namespace Eco.Gameplay.Systems.TextLinks
{
    using System;

    public static class TypeTooltipExtensions
    {
        /// <summary>The type's name marked up as a link that shows its tooltip.</summary>
        public static string UILink(this Type type) => $"<link=\"{type.FullName}\">{type.Name}</link>";
    }
}
