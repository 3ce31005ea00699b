namespace Eco.Shared.Localization
{
    using System;

    /// <summary>Codes of the <see cref="SupportedLanguage"/>s.</summary>
    public static class SupportedLanguageUtils
    {
        /// <summary>The language's code on the translation site, e.g. "en".</summary>
        public static string ToCrowdinLangCode(SupportedLanguage language) => language switch
        {
            SupportedLanguage.English => "en",
            _ => throw new ArgumentOutOfRangeException(nameof(language), language, null),
        };
    }
}
