namespace Eco.UmlRt.Impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>The runtime model: its classifiers and the errors found while it was built.</summary>
    public class EcoTypeSystem : UmlRtElement, IEcoTypeSystem, IErrorLogger
    {
        private readonly ClassifierCollection classifiers = new ClassifierCollection();
        private ClassifierCollection topSortedClasses = new ClassifierCollection();
        private readonly List<string> errors = new List<string>();
        private readonly Dictionary<KeyValuePair<Type, Type>, ITypeConverter> converters = new Dictionary<KeyValuePair<Type, Type>, ITypeConverter>();
        private readonly Dictionary<KeyValuePair<Type, Type>, ITypeConverter> assignConverters = new Dictionary<KeyValuePair<Type, Type>, ITypeConverter>();

        /// <summary>Sets the name; the predefined types and the basic simple types (Boolean, Integer, Real, String, date and time) come with the model.</summary>
        public EcoTypeSystem(string name) : base(name)
        {
            PredefinedTypes = new PredefinedTypesImpl(this);
            foreach (Type basic in new[] { typeof(bool), typeof(int), typeof(double), typeof(string), typeof(DateTime), typeof(TimeSpan) })
            {
                GetEnsuredSimpleType(basic);
            }
        }

        /// <summary>All classifiers.</summary>
        public IClassifierCollection Classifiers => classifiers;

        /// <summary>The predefined types (null type and the like).</summary>
        public IPredefinedTypes PredefinedTypes { get; set; }

        /// <summary>Messages of every error recorded.</summary>
        public IList<string> Errors => errors;

        /// <summary>Whether a fatal error was recorded: the model must not be used.</summary>
        public bool HasFatalErrors { get; private set; }

        /// <summary>The simple types of the model by .NET type (a missing type gives null).</summary>
        public Hashtable SimpleTypes { get; } = new Hashtable();

        /// <summary>Every package read, nested ones included.</summary>
        public ElementList<Package> AllPackages { get; } = new ElementList<Package>();

        /// <summary>The top-level packages.</summary>
        public ElementList<Package> Packages { get; } = new ElementList<Package>();

        /// <summary>Every association, by name.</summary>
        public ElementList<UmlAssociation> Associations { get; } = new ElementList<UmlAssociation>();

        /// <summary>Every association.</summary>
        public ElementList<UmlAssociation> AllAssociations => Associations;

        /// <summary>The classes, superclasses before their subclasses once <see cref="Ecoify"/> has run.</summary>
        public ClassifierCollection TopSortedClasses => topSortedClasses;

        /// <summary>Adds a package to the list of every package.</summary>
        public void AddToAllPackages(Package package)
        {
            AllPackages.Add(package);
        }

        /// <summary>Adds a top-level package.</summary>
        public void AddPackage(Package package)
        {
            Packages.Add(package);
        }

        /// <summary>Adds an association.</summary>
        public void AddAssociation(UmlAssociation association)
        {
            Associations.Add(association);
        }

        /// <summary>Adds a class.</summary>
        public void AddClass(UmlClass umlClass)
        {
            classifiers.Add(umlClass);
            topSortedClasses.Add(umlClass);
        }

        /// <summary>The simple type for a .NET type, made on first use.</summary>
        public IClassifier GetEnsuredSimpleType(Type type)
        {
            var result = (SimpleType)SimpleTypes[type];
            if (result == null)
            {
                result = type.IsEnum ? new EnumerationType(this, type) : new SimpleType(this, type);
                SimpleTypes[type] = result;
                classifiers.Add(result);
            }
            return result;
        }

        /// <summary>
        /// Completes the model once everything is read: sorts the classes so superclasses come first,
        /// points each association end at the owner of its opposite end, and gives each class its
        /// structural features, inherited ones first, with their indexes.
        /// </summary>
        public void Ecoify()
        {
            var sorted = new List<UmlClass>();
            foreach (UmlClass c in topSortedClasses)
            {
                AddSuperClassesFirst(c, sorted);
            }
            topSortedClasses = new ClassifierCollection();
            for (int i = 0; i < sorted.Count; i++)
            {
                sorted[i].InternalIndex = i;
                topSortedClasses.Add(sorted[i]);
            }
            foreach (UmlAssociation association in Associations)
            {
                for (int i = 0; i < 2; i++)
                {
                    AssociationEndNormal end = association[i];
                    AssociationEndNormal opposite = association[1 - i];
                    if (end == null || opposite == null)
                    {
                        continue;
                    }
                    if (end.ClassOfOppositeEnd == null)
                    {
                        end.ClassOfOppositeEnd = (IClass)opposite.Owner;
                    }
                    else if (!opposite.Owner.ConformsTo(end.ClassOfOppositeEnd))
                    {
                        InitializationError(true, Eco.Internal.Units.RTModelConst.sAssociationEndTypeMismatch, association.Name, end.Name, end.ClassOfOppositeEnd.Name, opposite.Owner.Name);
                    }
                }
            }
            foreach (UmlClass c in sorted)
            {
                if (c.SuperClass != null)
                {
                    foreach (IStructuralFeature inherited in c.SuperClass.AllStructuralFeatures)
                    {
                        c.AllStructuralFeatureImpl.Add(inherited);
                    }
                }
                foreach (IFeature feature in c.Features)
                {
                    if (!(feature is StructuralFeature member))
                    {
                        continue;
                    }
                    if (c.AllStructuralFeatures.GetItemByName(member.Name) != null)
                    {
                        InitializationError(true, Eco.Internal.Units.RTModelConst.sMultipleClassFeaturesSameName, c.Name, member.Name);
                    }
                    member.IndexInAllStructuralFeatures = c.AllStructuralFeatures.Count;
                    c.AllStructuralFeatureImpl.Add(member);
                }
            }
        }

        /// <summary>Gives each class without a state machine of its own the one of its nearest superclass.</summary>
        public void PropagateStateMachines()
        {
            foreach (UmlClass c in topSortedClasses)
            {
                if (c.StateMachine == null && c.SuperClass != null)
                {
                    c.StateMachine = c.SuperClass.StateMachine;
                }
            }
        }

        private static void AddSuperClassesFirst(UmlClass c, List<UmlClass> sorted)
        {
            if (c == null || sorted.Contains(c))
            {
                return;
            }
            AddSuperClassesFirst((UmlClass)c.SuperClass, sorted);
            sorted.Add(c);
        }

        /// <summary>Registers a converter used wherever a source value is used as a target value.</summary>
        public void InstallConverter(Type source, Type target, ITypeConverter converter)
        {
            converters[new KeyValuePair<Type, Type>(source, target)] = converter;
        }

        /// <summary>Registers a converter used only when a source value is assigned to a target member.</summary>
        public void InstallAssignConverter(Type source, Type target, ITypeConverter converter)
        {
            assignConverters[new KeyValuePair<Type, Type>(source, target)] = converter;
        }

        /// <summary>The converter from source to target; for assignments the assignment converters count too. Null when none.</summary>
        public ITypeConverter GetConverter(Type source, Type target, bool forAssignment)
        {
            var key = new KeyValuePair<Type, Type>(source, target);
            if (converters.TryGetValue(key, out ITypeConverter converter) || (forAssignment && assignConverters.TryGetValue(key, out converter)))
            {
                return converter;
            }
            return null;
        }

        /// <summary>Adds a classifier.</summary>
        public void AddClassifier(IClassifier classifier)
        {
            classifiers.Add(classifier);
        }

        /// <summary>The classifier for the .NET type, or null.</summary>
        public IClassifier GetClassifierByType(Type type)
        {
            foreach (IClassifier c in classifiers)
            {
                if (c.ObjectType == type)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The classifier with the name, or null.</summary>
        public IClassifier GetClassifierByName(string name) => classifiers.GetItemByName(name);

        /// <summary>Records an error.</summary>
        public void InitializationError(bool fatal, string message)
        {
            errors.Add(message);
            HasFatalErrors |= fatal;
        }

        /// <summary>Records an error whose message is a format filled with the arguments.</summary>
        public void InitializationError(bool fatal, string message, params object[] args)
        {
            InitializationError(fatal, args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args));
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Model";
    }
}
