namespace Eco.UmlRt
{
    /// <summary>A known tag and how to read its value from a collection of tagged values.</summary>
    public sealed class EcoTaggedValue
    {
        /// <summary>Names the tag.</summary>
        public EcoTaggedValue(string tag)
        {
            Tag = tag;
        }

        /// <summary>The tag.</summary>
        public string Tag { get; }

        /// <summary>The value of the tag, or null when absent.</summary>
        public string GetValue(ITaggedValueCollection values)
        {
            return values?.ValueForTag(Tag)?.Value;
        }

        /// <summary>The value of the tag, or the default when absent.</summary>
        public string GetValue(ITaggedValueCollection values, string defaultValue)
        {
            return GetValue(values) ?? defaultValue;
        }
    }
}
