namespace Eco.Shared.Utils
{
    public static class StringExtensions
    {
        /// <summary>Whether the text holds anything but white space.</summary>
        public static bool IsSet(this string text) => !string.IsNullOrWhiteSpace(text);

        /// <summary>The text in order, in pieces of at most <paramref name="size"/> characters (none for an empty text).</summary>
        public static System.Collections.Generic.IEnumerable<string> SplitToChunks(this string text, int size)
        {
            for (var i = 0; i < text.Length; i += size) yield return text.Substring(i, System.Math.Min(size, text.Length - i));
        }
    }
}
