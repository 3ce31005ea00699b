namespace Eco.UmlRt.Impl
{
    using System.Reflection;

    /// <summary>A method of a class in the runtime model.</summary>
    public class Method : UmlRtElement, IMethod
    {
        private readonly TriggerCollection triggers = new TriggerCollection();
        private readonly ParameterCollection parameters = new ParameterCollection();
        private bool isTrigger;

        /// <summary>Sets the owning class and the name; the method joins the owner's features.</summary>
        public Method(UmlClass owner, string name) : base(name)
        {
            Owner = owner;
            owner.FeatureImpl.Add(this);
        }

        /// <summary>The classifier holding the method.</summary>
        public IClassifier Owner { get; }

        /// <summary>Always <see cref="FeatureType.ftMethod"/>.</summary>
        public FeatureType FeatureType => FeatureType.ftMethod;

        /// <summary>Whether calling the method fires a state machine trigger (set, or tagged Eco.IsTrigger).</summary>
        public bool IsTrigger
        {
            get => isTrigger || EcoTaggedValues.IsTrigger.GetValue(TaggedValues);
            set => isTrigger = value;
        }

        /// <summary>Visibility of the method.</summary>
        public VisibilityKind Visibility { get; set; }

        /// <summary>Whether the method can be called from expressions: no out parameters and every type in the model.</summary>
        public bool IsEcoCallable { get; set; }

        /// <summary>Appends a parameter.</summary>
        public void AddParameter(Parameter parameter)
        {
            parameters.Add(parameter);
        }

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
