/*
 * Builds localized rich-text strings. Each helper localizes its argument through Localizer (DoStr
 * for a plain string, Do for an interpolated one), wraps the result in the markup from Text, and
 * returns it as a new LocString; ErrorLight and Foldout instead wrap texts that are already
 * localized.
 */
namespace Eco.Shared.Utils
{
    using System;
    using Eco.Shared.Localization;

    /// <summary>Localized texts with the markup of <see cref="Text"/>.</summary>
    public static class TextLoc
    {
        public static LocString HeaderLocStr(string text) => new LocString(Text.Style("Header", Localizer.DoStr(text)));
        public static LocString BoldLoc(FormattableString text) => new LocString(Text.Bold(Localizer.Do(text)));
        public static LocString BoldLocStr(string text) => new LocString(Text.Bold(Localizer.DoStr(text)));
        /// <summary>
        /// Text.Error uses the "Negative" style, so this looks the same as NegativeLocStr but takes
        /// an interpolated string.
        /// </summary>
        public static LocString ErrorLoc(FormattableString text) => new LocString(Text.Error(Localizer.Do(text)));
        /// <summary>
        /// The text is already a LocString, so it is wrapped as given, without passing through
        /// Localizer again.
        /// </summary>
        public static LocString ErrorLight(LocString text) => new LocString(Text.Style("ErrorLight", text));
        public static LocString ErrorLightLocStr(string text) => new LocString(Text.Style("ErrorLight", Localizer.DoStr(text)));
        public static LocString ItalicsLocStr(string text) => new LocString($"<i>{Localizer.DoStr(text)}</i>");
        public static LocString PositiveLocStr(string text) => new LocString(Text.Positive(Localizer.DoStr(text)));
        public static LocString NegativeLocStr(string text) => new LocString(Text.Negative(Localizer.DoStr(text)));

        /// <summary>A title that unfolds <paramref name="content"/>, under <paramref name="header"/>, when clicked.</summary>
        public static LocString Foldout(LocString title, LocString header, LocString content) => new LocString($"<foldout title=\"{header}\" content=\"{content}\">{title}</foldout>");
    }
}
