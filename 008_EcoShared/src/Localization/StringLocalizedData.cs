namespace Eco.Shared.Localization
{
    using System;

    /// <summary>One text to translate, with where it comes from and a note for translators.</summary>
    public class StringLocalizedData : IEquatable<StringLocalizedData>
    {
        /// <summary>The English text.</summary>
        public string String  { get; set; }
        /// <summary>The type or member the text was found on.</summary>
        public string Source  { get; set; }
        /// <summary>A note that tells translators where the text is shown.</summary>
        public string Comment { get; set; } = string.Empty;
        /// <summary>Whether the text was made from a name in code rather than written out.</summary>
        public bool   AutoLoc { get; set; }
        /// <summary>Whether the text belongs to a chat command.</summary>
        public bool   Command { get; set; }

        /// <summary>Two entries are the same when they have the same text from the same source.</summary>
        public bool Equals(StringLocalizedData other) => other != null && this.String == other.String && this.Source == other.Source;

        public override bool Equals(object obj) => this.Equals(obj as StringLocalizedData);

        public override int GetHashCode() => ((this.String?.GetHashCode() ?? 0) * 397) ^ (this.Source?.GetHashCode() ?? 0);
    }
}
