namespace Eco.Shared.Localization
{
    public static class LocStringExtensions
    {
        /// <summary>The text, a new line, then <paramref name="next"/>.</summary>
        public static LocString AppendNL(this LocString text, LocString next) => new LocString(text + "\n" + next);

        public static LocString Bold(this LocString text) => new LocString($"<b>{text}</b>");

        /// <summary>The English plural of the text: "s" added unless it ends with one.</summary>
        public static LocString Pluralize(this LocString text)
        {
            var s = text.ToString();
            return new LocString(s.Length == 0 || s.EndsWith("s") ? s : s.EndsWith("y") && !s.EndsWith("ay") && !s.EndsWith("ey") ? s.Substring(0, s.Length - 1) + "ies" : s + "s");
        }

        /// <summary>The text with its line breaks as HTML breaks.</summary>
        public static string ToHTML(this LocString text) => text.ToString().Replace("\n", "<br>");
    }
}
