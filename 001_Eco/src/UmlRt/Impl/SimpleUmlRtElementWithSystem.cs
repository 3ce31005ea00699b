namespace Eco.UmlRt.Impl
{
    /// <summary>A model element that knows the type system it belongs to.</summary>
    public abstract class SimpleUmlRtElementWithSystem : UmlRtElement
    {
        /// <summary>Sets the name and the type system.</summary>
        protected SimpleUmlRtElementWithSystem(string name, IEcoTypeSystem typeSystem) : base(name)
        {
            TypeSystem = typeSystem;
        }

        /// <summary>The type system holding the element.</summary>
        public IEcoTypeSystem TypeSystem { get; }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => GetType().Name;
    }
}
