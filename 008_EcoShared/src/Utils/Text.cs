namespace Eco.Shared.Utils
{
    using System.Globalization;

    /// <summary>Rich-text markup for texts the client shows.</summary>
    public static class Text
    {
        public static string Num(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
        public static string Percent(float fraction) => (fraction * 100).ToString("0.#", CultureInfo.InvariantCulture) + "%";
        public static string Style(string style, string text) => $"<style=\"{style}\">{text}</style>";
        public static string Color(string color, string text) => $"<color={color}>{text}</color>";
        public static string Bold(string text) => $"<b>{text}</b>";
        public static string Controls(string text) => Style("Controls", text);
        public static string Error(string text) => Style("Negative", text);
        public static string Positive(string text) => Style("Positive", text);
        public static string Negative(string text) => Style("Negative", text);
        public static string InfoLight(string text) => Style("InfoLight", text);
        /// <summary>The text placed at a horizontal position, in percent of the font size.</summary>
        public static string Pos(int position, string text) => $"<pos={position}%>{text}";
        /// <summary>The text placed at a horizontal position in pixels, whatever the font size.</summary>
        public static string PosIgnoreFont(int position, string text) => $"<pos={position}>{text}";
        public static string StyledInt(int value) => Style("Number", value.ToString(CultureInfo.InvariantCulture));
        public static string StyledNum(float value) => Style("Number", Num(value));
        public static string StyledPercent(float fraction) => Style("Number", Percent(fraction));
    }
}
