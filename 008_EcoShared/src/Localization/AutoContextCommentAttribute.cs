namespace Eco.Shared.Localization
{
    using System;

    /// <summary>A note for translators on the text made from the marked member's name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class AutoContextCommentAttribute : Attribute
    {
        public string Comment { get; }

        public AutoContextCommentAttribute(string comment) { this.Comment = comment; }
    }
}
