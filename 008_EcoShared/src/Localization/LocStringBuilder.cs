/*
 * Collects text in a single StringBuilder. LocStrings are appended as their text, and formatted
 * strings first go through Localizer.Do, which formats their arguments for the current culture.
 * Each append returns the builder, so calls can be chained.
 */
namespace Eco.Shared.Localization
{
    using System;
    using System.Text;

    /// <summary>Builds a <see cref="LocString"/> from localized pieces.</summary>
    public class LocStringBuilder
    {
        readonly StringBuilder builder = new StringBuilder();

        public LocStringBuilder Append(LocString text) { this.builder.Append(text.ToString()); return this; }
        public LocStringBuilder AppendLine(LocString text) { this.builder.AppendLine(text.ToString()); return this; }
        public LocStringBuilder AppendLine() { this.builder.AppendLine(); return this; }

        public LocStringBuilder AppendLoc(FormattableString text)
        {
            this.builder.Append(Localizer.Do(text));
            return this;
        }

        public LocStringBuilder AppendLineLoc(FormattableString text)
        {
            this.builder.AppendLine(Localizer.Do(text));
            return this;
        }

        /// <summary>
        /// The builder is not cleared here, so calling this again after more appends gives the
        /// longer text.
        /// </summary>
        public LocString ToLocString() => new LocString(this.builder.ToString());

        public override string ToString() => this.builder.ToString();
    }
}
