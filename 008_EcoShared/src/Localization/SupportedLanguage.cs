namespace Eco.Shared.Localization
{
    /// <summary>The languages the server can show its texts in.</summary>
    public enum SupportedLanguage
    {
        English,
    }
}
