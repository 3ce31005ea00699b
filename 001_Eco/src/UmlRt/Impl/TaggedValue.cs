namespace Eco.UmlRt.Impl
{
    /// <summary>A tag and its value.</summary>
    public class TaggedValue : ITaggedValue
    {
        /// <summary>Sets tag and value.</summary>
        public TaggedValue(string tag, string value)
        {
            Tag = tag;
            Value = value;
        }

        /// <summary>The tag.</summary>
        public string Tag { get; }

        /// <summary>The value.</summary>
        public string Value { get; set; }
    }
}
