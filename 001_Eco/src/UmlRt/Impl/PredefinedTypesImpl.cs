namespace Eco.UmlRt.Impl
{
    /// <summary>The types every model has.</summary>
    public class PredefinedTypesImpl : IPredefinedTypes
    {
        /// <summary>Makes the types for the model.</summary>
        public PredefinedTypesImpl(EcoTypeSystem typeSystem)
        {
            NullType = new UmlClass("Null", typeSystem, null) { IsAbstract = true };
        }

        /// <summary>The type of the null value: a class with no objects, outside the model's classes.</summary>
        public IClassifier NullType { get; }
    }
}
