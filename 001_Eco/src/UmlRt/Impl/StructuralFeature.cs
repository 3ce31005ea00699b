namespace Eco.UmlRt.Impl
{
    using System.Reflection;

    /// <summary>An attribute or association end of a class in the runtime model.</summary>
    public abstract class StructuralFeature : UmlRtElement, IStructuralFeature
    {
        /// <summary>Sets the owner and the name and adds the feature to the owner's features.</summary>
        protected StructuralFeature(UmlClass owner, string name) : base(name)
        {
            Owner = owner;
            owner?.FeatureImpl.Add(this);
        }

        /// <summary>The class declaring the feature.</summary>
        public IClassifier Owner { get; }

        /// <summary>The model element's id.</summary>
        public string Id { get; set; }

        /// <summary>The .NET property the feature is read from, or null.</summary>
        public PropertyInfo PropertyInfo { get; set; }

        /// <summary>Whether the model class has hand-written code for the feature.</summary>
        public bool HasUserCode { get; set; }

        /// <summary>Visibility of the feature.</summary>
        public VisibilityKind Visibility { get; set; }

        /// <summary>Index of the feature among the members the object's code reaches through its loopback (-1: none).</summary>
        public int LoopbackIndex { get; set; } = -1;

        /// <summary>Index in the owner's AllStructuralFeatures, set by Ecoify.</summary>
        public int IndexInAllStructuralFeatures { get; set; } = -1;

        /// <summary>Multiplicity of the value.</summary>
        public IMultiplicity Multiplicity { get; set; } = MultiplicityImpl.Single;

        /// <summary>The kind of feature.</summary>
        public abstract FeatureType FeatureType { get; }

        /// <summary>The type of the value.</summary>
        public abstract IClassifier Type_ { get; }

        /// <summary>The OCL expression computing the value (tagged value Eco.DerivationOCL), or null.</summary>
        public IExpression DerivationOcl
        {
            get
            {
                string body = EcoTaggedValues.DerivationOCL.GetValue(TaggedValues);
                return string.IsNullOrEmpty(body) ? null : new OclExpression(body);
            }
        }

        /// <summary>Whether the value is computed.</summary>
        public bool IsDerived => DerivationOcl != null;

        /// <summary>Whether a computed value can be written back.</summary>
        public bool IsReverseDerived => false;

        /// <summary>Whether the value is stored: derived values are not.</summary>
        public bool Persistent => !IsDerived;

        /// <summary>Whether the value is fetched only on first use.</summary>
        public virtual bool IsDelayedFetch => false;

        /// <summary>Whether the value is kept in the object's own row.</summary>
        public virtual bool IsStoredInObject => Persistent;

        /// <summary>When the value is saved.</summary>
        public SaveAction SaveAction => Persistent ? SaveAction.None : SaveAction.saNever;
    }
}
