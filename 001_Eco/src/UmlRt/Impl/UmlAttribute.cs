namespace Eco.UmlRt.Impl
{
    /// <summary>An attribute of a class in the runtime model.</summary>
    public class UmlAttribute : StructuralFeature, IAttribute
    {
        private readonly IClassifier type;

        /// <summary>Sets owner, name and type; the attribute joins the owner's features.</summary>
        public UmlAttribute(UmlClass owner, string name, IClassifier type) : base(owner, name)
        {
            this.type = type;
        }

        /// <summary>Always an attribute.</summary>
        public override FeatureType FeatureType => FeatureType.ftAttribute;

        /// <summary>The attribute's type.</summary>
        public override IClassifier Type_ => type;

        /// <summary>The OCL expression giving a new object's value, or null.</summary>
        public OclExpression InitialValue { get; set; }

        /// <summary>Whether the value may be null: reference and nullable types may.</summary>
        public bool AllowNull => type.ObjectType == null || !type.ObjectType.IsValueType || UmlRtSupport.IsNullable(type.ObjectType);

        /// <summary>Maximum length of a string value (tagged value Eco.Length; 0: unlimited).</summary>
        public int Length => int.TryParse(EcoTaggedValues.Length.GetValue(TaggedValues), out int length) ? length : 0;

        /// <summary>Whether the attribute holds a state of the class's state machine.</summary>
        public bool IsStateAttribute => EcoTaggedValues.IsStateAttribute.GetValue(TaggedValues);

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Attribute";
    }
}
