namespace Eco.Shared.Utils
{
    /// <summary>Formats values for text shown in an HTML-capable view; numbers are set bold.</summary>
    public static class TextHTML
    {
        /// <summary>A number, as <see cref="Text.Num"/>, set bold.</summary>
        public static string Num(float value) => $"<b>{Text.Num(value)}</b>";

        /// <summary>A fraction as a percent, as <see cref="Text.Percent"/>, set bold.</summary>
        public static string Percent(float fraction) => $"<b>{Text.Percent(fraction)}</b>";
    }
}
