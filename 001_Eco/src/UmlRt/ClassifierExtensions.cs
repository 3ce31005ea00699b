namespace Eco.UmlRt
{
    /// <summary>Type relations computed over the classifier interfaces.</summary>
    public static class ClassifierExtensions
    {
        /// <summary>
        /// The most specific type both conform to: one of the two when one conforms to the other,
        /// for two collections the collection of their elements' common type, else the nearest
        /// supertype of the first that the second conforms to; null when there is none.
        /// </summary>
        public static IClassifier LeastCommonType(this IClassifier self, IClassifier other)
        {
            if (self == null || other == null)
            {
                return null;
            }
            if (other.ConformsTo(self))
            {
                return self;
            }
            if (self.ConformsTo(other))
            {
                return other;
            }
            if (self is ICollectionType selfCollection && other is ICollectionType otherCollection)
            {
                return selfCollection.ElementType.LeastCommonType(otherCollection.ElementType)?.CollectionType;
            }
            if (self.SuperTypes != null)
            {
                foreach (IClassifier superType in self.SuperTypes)
                {
                    IClassifier common = superType.LeastCommonType(other);
                    if (common != null)
                    {
                        return common;
                    }
                }
            }
            return null;
        }
    }
}
