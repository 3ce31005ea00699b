namespace Eco.UmlRt.Impl
{
    using System.Runtime.CompilerServices;

    /// <summary>Base of the runtime model's elements: a name, tagged values, constraints and a package.</summary>
    public abstract class UmlRtElement : UmlRtElementCore
    {
        /// <summary>Sets the name.</summary>
        protected UmlRtElement(string name) : base(name)
        {
        }

        /// <summary>The element's name.</summary>
        public string Name => name;

        /// <summary>The element's tagged values.</summary>
        public ITaggedValueCollection TaggedValues => taggedValues;

        /// <summary>The tagged values, writable.</summary>
        public TaggedValueCollection TaggedValueImpl => taggedValues;

        /// <summary>The element's constraints.</summary>
        public IConstraintCollection Constraints => constraints;

        /// <summary>The constraints, writable.</summary>
        public ConstraintCollection ConstraintImpl => constraints;

        /// <summary>The package holding the element.</summary>
        public IPackage Package
        {
            get => package;
            set => package = value;
        }

        /// <summary>The UML metaclass name of the element (such as "State").</summary>
        public string UmlClassName => GetUmlClassName();

        /// <summary>Whether the value is this very element.</summary>
        public bool IsSame(IModelElement value) => ReferenceEquals(this, value);

        /// <summary>Hash code matching <see cref="IsSame"/>.</summary>
        public int GetIsSameHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>The UML metaclass name of the element.</summary>
        protected abstract string GetUmlClassName();

        /// <inheritdoc/>
        public override string ToString() => GetUmlClassName() + " " + name;
    }
}
