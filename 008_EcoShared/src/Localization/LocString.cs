namespace Eco.Shared.Localization
{
    /// <summary>A text that has gone through the localizer, ready to be shown to a user.</summary>
    public readonly struct LocString
    {
        readonly string text;

        public LocString(string text) { this.text = text; }

        /// <summary>The empty text.</summary>
        public static LocString Empty => new LocString(string.Empty);

        /// <summary>The text in the language it was written in.</summary>
        public string NotTranslated => this.text ?? string.Empty;

        public static implicit operator string(LocString locString) => locString.ToString();

        public override string ToString() => this.text ?? string.Empty;
    }
}
