namespace Eco.Shared.Localization
{
    using System;
    using System.Globalization;

    /// <summary>Turns texts into <see cref="LocString"/>s for the current language.</summary>
    public static class Localizer
    {
        /// <summary>The language texts are shown in.</summary>
        public static SupportedLanguage CurrentLanguage { get; set; } = SupportedLanguage.English;

        /// <summary>Localizes a plain text.</summary>
        public static LocString DoStr(string text) => new LocString(text);

        /// <summary>Localizes a formatted text, formatting its arguments for the current culture.</summary>
        public static LocString Do(FormattableString text) => new LocString(text.ToString(CultureInfo.CurrentCulture));

        /// <summary>A text shown as it is, without translation.</summary>
        public static LocString NotLocalizedStr(string text) => new LocString(text);

        /// <summary>A formatted text shown as it is, without translation.</summary>
        public static LocString NotLocalized(FormattableString text) => new LocString(text.ToString(CultureInfo.CurrentCulture));
    }
}
