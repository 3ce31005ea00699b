namespace Eco.Shared.Utils
{
    public static class StringExtensions
    {
        /// <summary>Whether the text holds anything but white space.</summary>
        public static bool IsSet(this string text) => !string.IsNullOrWhiteSpace(text);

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
    }
}
