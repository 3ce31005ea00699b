namespace Eco.UmlRt.Impl
{
    /// <summary>
    /// Holds what every model element has and reaches it through the get_X() methods that
    /// subclasses override; <see cref="UmlRtElement"/> adds the same as properties.
    /// </summary>
    public abstract class UmlRtElementCore : IModelElement
    {
        /// <summary>The name.</summary>
        protected readonly string name;

        /// <summary>The tagged values.</summary>
        protected readonly TaggedValueCollection taggedValues = new TaggedValueCollection();

        /// <summary>The constraints.</summary>
        protected readonly ConstraintCollection constraints = new ConstraintCollection();

        /// <summary>The package, or null.</summary>
        protected IPackage package;

        /// <summary>Sets the name.</summary>
        protected UmlRtElementCore(string name)
        {
            this.name = name;
        }

        /// <summary>The element's name.</summary>
        public virtual string get_Name() => name;

        /// <summary>The element's tagged values.</summary>
        public virtual ITaggedValueCollection get_TaggedValues() => taggedValues;

        /// <summary>The element's constraints.</summary>
        public virtual IConstraintCollection get_Constraints() => constraints;

        /// <summary>The package holding the element.</summary>
        public virtual IPackage get_Package() => package;

        string IModelElement.Name => get_Name();

        ITaggedValueCollection IModelElement.TaggedValues => get_TaggedValues();

        IConstraintCollection IModelElement.Constraints => get_Constraints();

        IPackage IModelElement.Package => get_Package();
    }
}
