namespace Eco.UmlRt.Impl
{
    using System;
    using System.Collections;

    /// <summary>The collection type of one element type (a list of its values).</summary>
    public class CollectionTypeImpl : UmlRtElement, ICollectionType, ICollectionKinds
    {
        private readonly ClassifierCollection none = new ClassifierCollection();

        /// <summary>Sets the element type; the name is "Collection(element)".</summary>
        public CollectionTypeImpl(IClassifier elementType) : base("Collection(" + elementType.Name + ")")
        {
            ElementType = elementType;
        }

        /// <summary>The element classifier.</summary>
        public IClassifier ElementType { get; }

        /// <summary>Every kind of collection of this element type is this one list type.</summary>
        public ICollectionKinds CollectionKinds => this;

        ICollectionType ICollectionKinds.SetType => this;

        ICollectionType ICollectionKinds.BagType => this;

        ICollectionType ICollectionKinds.SequenceType => this;

        ICollectionType ICollectionKinds.OrderedSetType => this;

        /// <summary>Values are lists.</summary>
        public Type ObjectType => typeof(IList);

        /// <summary>A collection.</summary>
        public ClassifierType ClassifierType => ClassifierType.collection;

        /// <summary>None: collections do not nest.</summary>
        public ICollectionType CollectionType => null;

        /// <summary>None.</summary>
        public IFeatureCollection Features { get; } = new FeatureCollection();

        /// <summary>None.</summary>
        public IClassifierCollection SuperTypes => none;

        /// <summary>None.</summary>
        public IClassifierCollection SubTypes => none;

        /// <summary>Never.</summary>
        public bool IsAbstract => false;

        /// <summary>The element type's model.</summary>
        public IEcoTypeSystem TypeSystem => ElementType.TypeSystem;

        /// <summary>Whether the other is a collection of a type this element type conforms to.</summary>
        public bool ConformsTo(IClassifier other)
        {
            return other is ICollectionType collection && ElementType.ConformsTo(collection.ElementType);
        }

        /// <summary>The value, when it is a list.</summary>
        public object ConvertAsObject(object value, IClassifier source)
        {
            if (value == null || value is IList)
            {
                return value;
            }
            throw new InvalidCastException(Eco.Internal.Units.RTModelConst.sArgumentNotICollection);
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Collection";
    }
}
