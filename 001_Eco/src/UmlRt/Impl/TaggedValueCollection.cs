namespace Eco.UmlRt.Impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>Tagged values of a model element, one per tag (tags compare case-insensitively).</summary>
    public class TaggedValueCollection : ITaggedValueCollection
    {
        private readonly List<TaggedValue> values = new List<TaggedValue>();

        /// <summary>Number of tagged values.</summary>
        public int Count => values.Count;

        /// <summary>The tagged value with the given tag, or null.</summary>
        public ITaggedValue ValueForTag(string tag) => values.Find(v => string.Equals(v.Tag, tag, StringComparison.OrdinalIgnoreCase));

        /// <summary>Sets the value of a tag, adding the tag when new.</summary>
        public void SetValue(string tag, string value)
        {
            TaggedValue existing = (TaggedValue)ValueForTag(tag);
            if (existing != null)
            {
                existing.Value = value;
            }
            else
            {
                values.Add(new TaggedValue(tag, value));
            }
        }

        /// <inheritdoc/>
        public IEnumerator GetEnumerator() => values.GetEnumerator();
    }
}
