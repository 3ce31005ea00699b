namespace Eco.UmlRt
{
    /// <summary>A known tag whose value is a boolean.</summary>
    public sealed class EcoBoolTaggedValue
    {
        /// <summary>Names the tag.</summary>
        public EcoBoolTaggedValue(string tag)
        {
            Tag = tag;
        }

        /// <summary>The tag.</summary>
        public string Tag { get; }

        /// <summary>The value of the tag; false when absent.</summary>
        public bool GetValue(ITaggedValueCollection values)
        {
            return GetValue(values, false);
        }

        /// <summary>The value of the tag, or the default when absent.</summary>
        public bool GetValue(ITaggedValueCollection values, bool defaultValue)
        {
            string value = values?.ValueForTag(Tag)?.Value;
            return value == null ? defaultValue : UmlTaggedValues.AsBool(value);
        }
    }
}
