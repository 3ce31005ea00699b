namespace Eco.UmlRt.Impl
{
    /// <summary>A parameter of a method in the runtime model.</summary>
    public class Parameter : UmlRtElement, IParameter
    {
        /// <summary>Sets the name.</summary>
        public Parameter(string name) : base(name)
        {
        }

        /// <summary>The parameter type, or null when it maps to nothing in the model.</summary>
        public IClassifier Type { get; set; }

        /// <summary>The direction.</summary>
        public ParameterDirectionKind Kind { get; set; }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Parameter";
    }
}
