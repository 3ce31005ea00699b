namespace Eco.Shared.Utils
{
    using Eco.Shared.Localization;

    public static class StringUtils
    {
        /// <summary>The text in the plural unless <paramref name="count"/> is one.</summary>
        public static LocString Pluralize(LocString text, int count) => count == 1 ? text : text.Pluralize();
    }
}
