namespace Eco.Gameplay.Systems.Tooltip
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    public static class TooltipExtensions
    {
        /// <summary>"N <paramref name="itemName"/>s" that unfolds into the items, one a line.</summary>
        public static LocString FoldoutListLoc<T>(IEnumerable<T> items, string itemName)
        {
            var list = items.Select(item => item?.ToString()).ToList();
            var title = Localizer.Do($"{list.Count} {StringUtils.Pluralize(Localizer.DoStr(itemName), list.Count)}");
            return TextLoc.Foldout(title, title, new LocString(string.Join("\n", list)));
        }

        /// <summary>The texts as one foldout of <paramref name="itemName"/>s; empty when there are none.</summary>
        public static LocString FoldoutList(this IEnumerable<LocString> items, LocString itemName)
        {
            var list = items.ToList();
            return list.Count == 0 ? LocString.Empty : FoldoutListLoc(list, itemName);
        }
    }
}
