namespace Eco.Gameplay.Systems.Tooltip
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.TextLinks;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    public static class TooltipUtil
    {
        /// <summary>"<paramref name="title"/>: " and the users, each once (by name or as links), on one line or one a line; empty when there are none.</summary>
        public static LocString MakeListLoc(IEnumerable<User> users, FormattableString title, bool useName = false, bool splitLines = false)
        {
            var names = users.Where(user => user != null).Distinct().Select(user => useName ? user.Name : user.UILink()).ToList();
            if (names.Count == 0) return LocString.Empty;
            return new LocString($"{Text.Bold(Localizer.Do(title))}: {string.Join(splitLines ? "\n" : ", ", names)}\n");
        }
    }
}
