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
        /// <summary>Text that is shown as it is, in every language.</summary>
        public static LocString NotLocalized(FormattableString text) => new LocString(text.ToString(CultureInfo.CurrentCulture));

        public static LocString Do(FormattableString text) => new LocString(text.ToString(CultureInfo.CurrentCulture));
    }
}
