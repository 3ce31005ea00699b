namespace Eco.Shared.Localization
{
    using System.Text;

    /// <summary>Builds a localized text from localized pieces.</summary>
    public class LocStringBuilder
    {
        readonly StringBuilder builder = new StringBuilder();

        public LocStringBuilder Append(LocString text) { this.builder.Append(text.ToString()); return this; }
        public LocStringBuilder AppendLine(LocString text) { this.builder.AppendLine(text.ToString()); return this; }
        public LocStringBuilder AppendLine() { this.builder.AppendLine(); return this; }
        public LocString ToLocString() => new LocString(this.builder.ToString());
        public override string ToString() => this.builder.ToString();
    }
}
