namespace Eco.Cache
{
    using Eco.UmlRt;

    /// <summary>The cache's handle for one object.</summary>
    public abstract class Locator
    {
        /// <summary>The class of the object.</summary>
        public abstract IClass get_UMLClass();

        /// <summary>The class of the object, as a classifier.</summary>
        public IClassifier get_UMLType()
        {
            return get_UMLClass();
        }
    }
}
