namespace Eco.UmlRt.Impl
{
    using System.Reflection;

    /// <summary>A method of a class in the runtime model.</summary>
    public class Method : UmlRtElement, IMethod
    {
        private readonly TriggerCollection triggers = new TriggerCollection();
        private readonly ParameterCollection parameters = new ParameterCollection();

        /// <summary>Sets the name and the owning classifier.</summary>
        public Method(string name, IClassifier owner) : base(name)
        {
            Owner = owner;
        }

        /// <summary>The classifier holding the method.</summary>
        public IClassifier Owner { get; }

        /// <summary>Always <see cref="FeatureType.ftMethod"/>.</summary>
        public FeatureType FeatureType => FeatureType.ftMethod;

        /// <summary>Whether calling the method fires a state machine trigger.</summary>
        public bool IsTrigger { get; set; }

        /// <summary>Whether the method has no side effects.</summary>
        public bool IsQuery { get; set; }

        /// <summary>The model body, or null.</summary>
        public IExpression Implementation { get; set; }

        /// <summary>The parameters.</summary>
        public IParameterCollection Parameters => parameters;

        /// <summary>The parameters, writable.</summary>
        public ParameterCollection ParameterImpl => parameters;

        /// <summary>The .NET method, when there is one.</summary>
        public MethodInfo MethodInfo { get; set; }

        /// <summary>The return type, or null.</summary>
        public IClassifier ReturnType { get; set; }

        /// <summary>The state machine triggers built on this method.</summary>
        public TriggerCollection Triggers => triggers;

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Operation";
    }
}
