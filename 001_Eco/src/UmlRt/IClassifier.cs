namespace Eco.UmlRt
{
    using System;

    /// <summary>A type of the runtime model: a class, a simple type, a collection or an enumeration.</summary>
    public interface IClassifier : IModelElement
    {
        /// <summary>The .NET type of the values.</summary>
        Type ObjectType { get; }

        /// <summary>The kind of classifier.</summary>
        ClassifierType ClassifierType { get; }

        /// <summary>The collection type whose elements are of this type.</summary>
        ICollectionType CollectionType { get; }

        /// <summary>The features declared on the classifier.</summary>
        IFeatureCollection Features { get; }

        /// <summary>The classifiers this one derives from.</summary>
        IClassifierCollection SuperTypes { get; }

        /// <summary>The classifiers deriving from this one.</summary>
        IClassifierCollection SubTypes { get; }

        /// <summary>Whether the classifier has no instances of its own.</summary>
        bool IsAbstract { get; }

        /// <summary>The model the classifier belongs to.</summary>
        IEcoTypeSystem TypeSystem { get; }

        /// <summary>Converts a value of another classifier to this classifier.</summary>
        object ConvertAsObject(object value, IClassifier source);

        /// <summary>Whether values of this classifier may be used where the other is expected.</summary>
        bool ConformsTo(IClassifier other);
    }
}
