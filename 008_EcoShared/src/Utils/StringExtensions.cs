namespace Eco.Shared.Utils
{
    public static class StringExtensions
    {
        /// <summary>Whether the text holds anything but white space.</summary>
        public static bool IsSet(this string text) => !string.IsNullOrWhiteSpace(text);

        public static bool EqualsCaseInsensitive(this string text, string other) => string.Equals(text, other, System.StringComparison.OrdinalIgnoreCase);
    }
}
