namespace Eco.Shared.Utils
{
    using System.Globalization;

    /// <summary>Formats values as plain text.</summary>
    public static class Text
    {
        /// <summary>A number with at most two decimals.</summary>
        public static string Num(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>A fraction as a percent, e.g. 0.25 as "25%".</summary>
        public static string Percent(float fraction) => (fraction * 100).ToString("0.#", CultureInfo.InvariantCulture) + "%";
    }
}
