/*
 * Lets a plain StringBuilder take formatted strings through Localizer.Do, which formats their
 * arguments for the current culture, and wraps the builder's text back into a LocString.
 */
namespace Eco.Shared.Localization
{
    using System;
    using System.Text;

    /// <summary>Localized appends to a <see cref="StringBuilder"/>.</summary>
    public static class StringBuilderLocExtensions
    {
        public static StringBuilder AppendLoc(this StringBuilder builder, FormattableString text) => builder.Append(Localizer.Do(text).ToString());
        public static StringBuilder AppendLineLoc(this StringBuilder builder, FormattableString text) => builder.AppendLine(Localizer.Do(text).ToString());
        public static LocString ToStringLoc(this StringBuilder builder) => new LocString(builder.ToString());
    }
}
