namespace Eco.UmlRt.Impl
{
    using System;

    /// <summary>A class of the runtime model.</summary>
    public class UmlClass : UmlRtElement, IClass
    {
        private readonly FeatureCollection features = new FeatureCollection();
        private readonly StructuralFeatureCollection allStructuralFeatures = new StructuralFeatureCollection();
        private readonly ClassifierCollection superTypes = new ClassifierCollection();
        private readonly ClassifierCollection subTypes = new ClassifierCollection();

        /// <summary>Sets the name, the type system and the .NET type.</summary>
        public UmlClass(string name, EcoTypeSystem typeSystem, Type objectType) : base(name)
        {
            TypeSystem = typeSystem;
            ObjectType = objectType;
            CollectionType = new CollectionTypeImpl(this);
        }

        /// <summary>Sets the name and the type system; the .NET type is set after.</summary>
        public UmlClass(string name, EcoTypeSystem typeSystem) : this(name, typeSystem, null)
        {
        }

        /// <summary>The model element's id.</summary>
        public string Id { get; set; }

        /// <summary>For a link class: its association.</summary>
        public UmlAssociation AssociationInfo { get; set; }

        /// <summary>Adds a constraint of the class.</summary>
        public void AddConstraint(Constraint constraint, EcoTypeSystem typeSystem)
        {
            constraints.Add(constraint);
        }

        /// <summary>The type system holding the class.</summary>
        public EcoTypeSystem TypeSystem { get; }

        IEcoTypeSystem IClassifier.TypeSystem => TypeSystem;

        /// <summary>The .NET type of the objects.</summary>
        public Type ObjectType { get; set; }

        /// <summary>Always a class.</summary>
        public ClassifierType ClassifierType => ClassifierType.instance;

        /// <summary>The collection type of this class.</summary>
        public ICollectionType CollectionType { get; set; }

        /// <summary>The class's own features.</summary>
        public IFeatureCollection Features => features;

        /// <summary>The class's own features, writable.</summary>
        public FeatureCollection FeatureImpl => features;

        /// <summary>Attributes and association ends, inherited ones first.</summary>
        public IStructuralFeatureCollection AllStructuralFeatures => allStructuralFeatures;

        /// <summary>The structural features, writable.</summary>
        public StructuralFeatureCollection AllStructuralFeatureImpl => allStructuralFeatures;

        /// <summary>Direct supertypes.</summary>
        public IClassifierCollection SuperTypes => superTypes;

        /// <summary>Direct subtypes.</summary>
        public IClassifierCollection SubTypes => subTypes;

        /// <summary>Whether the class is abstract.</summary>
        public bool IsAbstract { get; set; }

        /// <summary>Position of the class in the type system.</summary>
        public int InternalIndex { get; set; }

        /// <summary>The superclass, or null.</summary>
        public IClass SuperClass { get; private set; }

        /// <summary>Methods of the class and its superclasses.</summary>
        public IMethodCollection AllMethods
        {
            get
            {
                var result = new MethodCollection();
                for (IClass c = this; c != null; c = c.SuperClass)
                {
                    foreach (IFeature feature in c.Features)
                    {
                        if (feature is IMethod method && result.GetItemByName(method.Name) == null)
                        {
                            result.Add(method);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>The OCL expression giving an object's text; the superclass's when the class has none, else empty.</summary>
        public string DefaultStringRepresentation => EcoTaggedValues.DefaultStringRepresentation.GetValue(TaggedValues) ?? SuperClass?.DefaultStringRepresentation ?? string.Empty;

        /// <summary>The class's state machine, or null.</summary>
        public IEcoStateMachine StateMachine { get; set; }

        /// <summary>Sets the superclass and links both ways.</summary>
        public void SetSuperClass(UmlClass superClass)
        {
            if (superClass == null)
            {
                return;
            }
            SuperClass = superClass;
            superTypes.Add(superClass);
            superClass.subTypes.Add(this);
        }

        /// <summary>Position in <see cref="AllStructuralFeatures"/> of the feature with the loopback index, or -1.</summary>
        public int GetStructuralFeatureIndexByLoopbackIndex(int loopbackIndex)
        {
            for (int i = 0; i < allStructuralFeatures.Count; i++)
            {
                if (allStructuralFeatures[i].LoopbackIndex == loopbackIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Whether this class is the other or one of its subclasses; the null type conforms to every type.</summary>
        public bool ConformsTo(IClassifier other)
        {
            if (ReferenceEquals(this, TypeSystem?.PredefinedTypes?.NullType))
            {
                return true;
            }
            for (IClass c = this; c != null; c = c.SuperClass)
            {
                if (ReferenceEquals(c, other))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The value, when its classifier conforms to this class.</summary>
        public object ConvertAsObject(object value, IClassifier source)
        {
            if (value == null || source == null || source.ConformsTo(this))
            {
                return value;
            }
            throw new InvalidCastException(source.Name + " -> " + Name);
        }

        /// <summary>Records an error on the type system.</summary>
        public void InitializationError(bool fatal, string message, params object[] args)
        {
            TypeSystem.InitializationError(fatal, message, args);
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Class";
    }
}
