namespace Eco.Shared.Localization
{
    using System;
    using System.Linq;
    using System.Reflection;

    public static class LocDisplayNameExtensions
    {
        /// <summary>The display name of the enum value: its <see cref="LocDisplayNameAttribute"/>, else its name.</summary>
        public static LocString GetLocDisplayName(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            return Localizer.DoStr(field?.GetCustomAttributes(typeof(LocDisplayNameAttribute), false).OfType<LocDisplayNameAttribute>().FirstOrDefault()?.Name ?? value.ToString());
        }

        /// <summary>The display name of the type: its <see cref="LocDisplayNameAttribute"/>, else its name.</summary>
        public static LocString GetLocDisplayName(this Type type) =>
            Localizer.DoStr(type.GetCustomAttributes(typeof(LocDisplayNameAttribute), true).OfType<LocDisplayNameAttribute>().FirstOrDefault()?.Name ?? type.Name);
    }
}
