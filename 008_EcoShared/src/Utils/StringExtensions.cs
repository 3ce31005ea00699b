namespace Eco.Shared.Utils
{
    using System.Collections.Generic;
    using System.Globalization;

    public static class StringExtensions
    {
        /// <summary>Whether the text holds anything but white space.</summary>
        public static bool IsSet(this string text) => !string.IsNullOrWhiteSpace(text);

        /// <summary>The text in order, in pieces of at most <paramref name="size"/> characters (none for an empty text).</summary>
        public static System.Collections.Generic.IEnumerable<string> SplitToChunks(this string text, int size)
        {
            for (var i = 0; i < text.Length; i += size) yield return text.Substring(i, System.Math.Min(size, text.Length - i));
        }

        public static bool EqualsCaseInsensitive(this string text, string other) => string.Equals(text, other, System.StringComparison.OrdinalIgnoreCase);

        /// <summary>The text split into words at its capitals: "SaltWater" gives "Salt Water", "HTTPServer" gives "HTTP Server".</summary>
        public static string RemoveCamelCase(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var result = new System.Text.StringBuilder(text.Length + 8);
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (i > 0 && char.IsUpper(c) && text[i - 1] != ' ' &&
                    (char.IsLower(text[i - 1]) || char.IsDigit(text[i - 1]) || (i + 1 < text.Length && char.IsLower(text[i + 1]) && char.IsUpper(text[i - 1]))))
                    result.Append(' ');
                result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>The text as a whole number; 0 when it is not one.</summary>
        public static int ToInt(this string text) => int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The text as a number; 0 when it is not one.</summary>
        public static float ToFloat(this string text) => float.TryParse(text?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The texts joined with commas.</summary>
        public static string CommaList(this IEnumerable<string> texts) => string.Join(", ", texts);

        /// <summary>The text without <paramref name="suffix"/> at its end, when it ends with it.</summary>
        public static string TrimEndString(this string text, string suffix) =>
            text != null && suffix.IsSet() && text.EndsWith(suffix, System.StringComparison.Ordinal) ? text.Substring(0, text.Length - suffix.Length).TrimEnd() : text;
    }
}
