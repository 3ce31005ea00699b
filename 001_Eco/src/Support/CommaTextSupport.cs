/*
 * Splits comma-separated text into trimmed items in one pass, tracking whether it is inside double
 * quotes so that commas there stay part of the item.
 */
namespace Eco.Support
{
    using System.Collections.Specialized;
    using System.Text;

    /// <summary>Reads comma-separated text, where items may be double-quoted ("" is a quote inside quotes).</summary>
    public static class CommaTextSupport
    {
        /// <summary>The items of a comma-separated text.</summary>
        public static StringCollection CommaTextToStringCollection(string text)
        {
            var result = new StringCollection();
            // Null or empty text gives an empty collection, not one empty item.
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            var item = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    // Inside quotes, a doubled quote stands for one quote, and i++ skips its
                    // second half so that it does not close the quotes.
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        item.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        item.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    // Trim also strips spaces that were inside quotes, so `a, " b,""c"" ",d` gives
                    // a, b,"c" and d.
                    result.Add(item.ToString().Trim());
                    item.Clear();
                }
                else
                {
                    item.Append(c);
                }
            }
            // The last item has no comma after it, so it is added here, and "a," ends with an
            // empty item.
            result.Add(item.ToString().Trim());
            return result;
        }
    }
}
