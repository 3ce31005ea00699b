namespace Eco.Framework
{
    using Eco.UmlRt;

    /// <summary>An object-space part that works on a model.</summary>
    public abstract class EcoSpacePartWithTypeSystem : EcoSpacePart
    {
        /// <summary>Sets the model.</summary>
        protected EcoSpacePartWithTypeSystem(IEcoTypeSystem typeSystem)
        {
            TypeSystem = typeSystem;
        }

        /// <summary>The model.</summary>
        public IEcoTypeSystem TypeSystem { get; }
    }
}
