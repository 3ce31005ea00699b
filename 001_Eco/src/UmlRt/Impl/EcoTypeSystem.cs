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
        private readonly List<string> errors = new List<string>();
        private readonly Dictionary<KeyValuePair<Type, Type>, ITypeConverter> converters = new Dictionary<KeyValuePair<Type, Type>, ITypeConverter>();
        private readonly Dictionary<KeyValuePair<Type, Type>, ITypeConverter> assignConverters = new Dictionary<KeyValuePair<Type, Type>, ITypeConverter>();

        /// <summary>Sets the name.</summary>
        public EcoTypeSystem(string name) : base(name)
        {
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
