namespace Eco.Shared.Localization
{
    using System;
    using System.Linq;
    using System.Reflection;
    using Eco.Shared.Utils;

    public static class LocDisplayNameExtensions
    {
        /// <summary>
        /// The name shown for an enum value: its <see cref="LocDisplayNameAttribute"/>, else its name split at
        /// capitals. The server has English only, so <paramref name="translate"/> gives the same text either way.
        /// </summary>
        public static LocString GetLocDisplayName(this Enum value, bool translate = true)
        {
            var field = value.GetType().GetField(value.ToString());
            var name = field?.GetCustomAttribute<LocDisplayNameAttribute>()?.Name ?? value.ToString().RemoveCamelCase();
            return translate ? Localizer.DoStr(name) : Localizer.NotLocalizedStr(name);
        }

        /// <summary>The display name of the type: its <see cref="LocDisplayNameAttribute"/>, else its name.</summary>
        public static LocString GetLocDisplayName(this Type type) =>
            Localizer.DoStr(type.GetCustomAttributes(typeof(LocDisplayNameAttribute), true).OfType<LocDisplayNameAttribute>().FirstOrDefault()?.Name ?? type.Name);
    }
}
