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

        /// <summary>Text that is shown as it is, in every language.</summary>
        public static LocString NotLocalized(FormattableString text) => new LocString(text.ToString(CultureInfo.CurrentCulture));

        /// <summary>Localizes a formatted text, formatting its arguments for the current culture.</summary>
        public static LocString Do(FormattableString t) => new LocString(t.ToString(CultureInfo.CurrentCulture));

        /// <summary>A text shown as it is, without translation.</summary>
        public static LocString NotLocalizedStr(string text) => new LocString(text);

        /// <summary>The text in the form for <paramref name="count"/> items: as it is for one, else its English plural.</summary>
        public static LocString Plural(string text, int count)
        {
            if (count == 1 || string.IsNullOrEmpty(text)) return new LocString(text);
            var lower = text.ToLowerInvariant();
            if (lower.EndsWith("y") && lower.Length > 1 && "aeiou".IndexOf(lower[lower.Length - 2]) < 0) return new LocString(text.Substring(0, text.Length - 1) + "ies");
            if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("z") || lower.EndsWith("ch") || lower.EndsWith("sh")) return new LocString(text + "es");
            return new LocString(text + "s");
        }

        /// <summary>Switches to <paramref name="language"/>; false, with the language unchanged, if it is not one the server has.</summary>
        public static bool TrySetLanguage(SupportedLanguage language)
        {
            if (!Enum.IsDefined(typeof(SupportedLanguage), language)) return false;
            CurrentLanguage = language;
            return true;
        }
    }
}
