namespace Eco.UmlRt.Impl
{
    /// <summary>A literal of an enumeration: its name and the enum value.</summary>
    public class EnumerationLiteral : UmlRtElement, IEnumerationLiteral
    {
        /// <summary>Sets the name and the value.</summary>
        public EnumerationLiteral(string name, object value) : base(name)
        {
            Value = value;
        }

        /// <summary>The enum value.</summary>
        public object Value { get; }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "EnumerationLiteral";
    }
}
