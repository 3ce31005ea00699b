namespace Eco.Shared.Localization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Notes for translators on the texts of another attribute on the same member: the i-th comment
    /// goes with that attribute's i-th text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ContextCommentAttribute : Attribute
    {
        /// <summary>The attribute whose texts are described.</summary>
        public Type AttributeType { get; }
        public IReadOnlyList<string> Comments { get; }

        public ContextCommentAttribute(Type attributeType, params string[] comments)
        {
            this.AttributeType = attributeType;
            this.Comments      = comments;
        }
    }
}
