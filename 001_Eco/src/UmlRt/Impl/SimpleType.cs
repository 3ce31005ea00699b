namespace Eco.UmlRt.Impl
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>A value type of the model for one .NET type (numbers, string, enumerations, dates...).</summary>
    public class SimpleType : UmlRtElement, IPrimitiveType
    {
        private readonly ClassifierCollection none = new ClassifierCollection();

        /// <summary>Sets the type system and the .NET type; the name is the .NET type's name ("DateTime?" for a nullable one).</summary>
        public SimpleType(EcoTypeSystem typeSystem, Type objectType)
            : base(UmlRtSupport.IsNullable(objectType) ? UmlRtSupport.GetNullableParameterType(objectType).Name + "?" : objectType.Name)
        {
            TypeSystem = typeSystem;
            ObjectType = objectType;
            CollectionType = new CollectionTypeImpl(this);
        }

        /// <summary>The type system holding the type.</summary>
        public EcoTypeSystem TypeSystem { get; }

        IEcoTypeSystem IClassifier.TypeSystem => TypeSystem;

        /// <summary>The .NET type of the values.</summary>
        public Type ObjectType { get; }

        /// <summary>Simple, or enumeration for an enum.</summary>
        public ClassifierType ClassifierType => ObjectType.IsEnum ? ClassifierType.enumeration : ClassifierType.simple;

        /// <summary>The collection type of this type.</summary>
        public ICollectionType CollectionType { get; }

        /// <summary>Simple types have no features.</summary>
        public IFeatureCollection Features { get; } = new FeatureCollection();

        /// <summary>None.</summary>
        public IClassifierCollection SuperTypes => none;

        /// <summary>None.</summary>
        public IClassifierCollection SubTypes => none;

        /// <summary>Never.</summary>
        public bool IsAbstract => false;

        /// <summary>The default of a value type; null for a reference type.</summary>
        public object DefaultContent => ObjectType.IsValueType && !UmlRtSupport.IsNullable(ObjectType) ? Activator.CreateInstance(ObjectType) : null;

        /// <summary>Parses the text form (invariant culture); an unparsable text throws ArgumentException.</summary>
        public object AsObjectFromString(string value)
        {
            try
            {
                if (ObjectType.IsEnum)
                {
                    return Enum.Parse(ObjectType, value, true);
                }
                return TypeDescriptor.GetConverter(ObjectType).ConvertFromInvariantString(value);
            }
            catch (Exception e) when (!(e is ArgumentException))
            {
                throw new ArgumentException(e.Message, nameof(value), e);
            }
        }

        /// <summary>Whether the other classifier has the same .NET type or one this type's values widen to.</summary>
        public bool ConformsTo(IClassifier other)
        {
            return other != null && (other.ObjectType == ObjectType || TypeSystem.GetConverter(ObjectType, other.ObjectType, false) != null);
        }

        /// <summary>Converts a value of the source type to this type by the type system's converters.</summary>
        public object ConvertAsObject(object value, IClassifier source)
        {
            return Convert(value, source?.ObjectType ?? value?.GetType(), ObjectType, false);
        }

        /// <summary>Converts a value of this type for assignment to a member of the target type; assignment converters count too.</summary>
        public object AssignConvertAsObject(object value, IClassifier target)
        {
            return Convert(value, ObjectType, target.ObjectType, true);
        }

        private object Convert(object value, Type sourceType, Type targetType, bool forAssignment)
        {
            if (value == null || targetType.IsInstanceOfType(value))
            {
                return value;
            }
            ITypeConverter converter = TypeSystem.GetConverter(sourceType, targetType, forAssignment);
            if (converter == null)
            {
                throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture, Eco.Internal.Units.RTModelConst.sCannotSetElementToValue, targetType.Name, value));
            }
            return converter.Convert(value);
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "DataType";
    }
}
