namespace Eco.Shared.Utils
{
    using System.Collections.Generic;
    using System.Globalization;

    public static class StringExtensions
    {
        /// <summary>Whether the text holds anything but white space.</summary>
        public static bool IsSet(this string text) => !string.IsNullOrWhiteSpace(text);

        /// <summary>The text as a whole number; 0 when it is not one.</summary>
        public static int ToInt(this string text) => int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The text as a number; 0 when it is not one.</summary>
        public static float ToFloat(this string text) => float.TryParse(text?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The texts joined with commas.</summary>
        public static string CommaList(this IEnumerable<string> texts) => string.Join(", ", texts);
    }
}
