namespace Eco.Shared.Utils
{
    using System;

    public static class EnumExtensions
    {
        /// <summary>The value's name, as declared.</summary>
        public static string GetName(this Enum value) => value.ToString();

        /// <summary>The value's name split into words at its capitals.</summary>
        public static string DisplayName(this Enum value) => value.ToString().RemoveCamelCase();
    }
}
