namespace Eco.Internal
{
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>Makes variables, constants, object lists and variable lists over one model.</summary>
    public class VariableFactoryServiceImpl : IVariableFactoryService
    {
        private readonly IEcoTypeSystem typeSystem;

        /// <summary>Sets the model the values' types come from.</summary>
        public VariableFactoryServiceImpl(IEcoTypeSystem typeSystem)
        {
            this.typeSystem = typeSystem;
            NullReference = new FreeStandingElement(typeSystem.PredefinedTypes?.NullType, null, true);
        }

        /// <summary>The constant null.</summary>
        public IElement NullReference { get; }

        /// <summary>A list with no variables.</summary>
        public IExternalVariableList EmptyVariableList { get; } = new VariableList();

        /// <summary>A variable of the type, holding the type's default (an empty list for a collection).</summary>
        public IElement CreateVariable(IClassifier type)
        {
            object initial = type is ISimpleType simple ? simple.DefaultContent : null;
            if (type is ICollectionType)
            {
                initial = CreateUntypedObjectList(false);
            }
            return new FreeStandingElement(type, initial, false);
        }

        /// <summary>A constant of the type.</summary>
        public IElement CreateConstant(IClassifier type, object value) => new FreeStandingElement(type, value, true);

        /// <summary>A constant whose type follows from the value (null gives the null constant).</summary>
        public IElement CreateConstant(object value)
        {
            if (value == null)
            {
                return NullReference;
            }
            IClassifier type = typeSystem.GetClassifierByType(value.GetType());
            if (type == null && typeSystem is Eco.UmlRt.Impl.EcoTypeSystem model && Eco.UmlRt.Impl.UmlRtSupport.IsValidEcoAttributeType(value.GetType()))
            {
                type = model.GetEnsuredSimpleType(value.GetType());
            }
            return new FreeStandingElement(type, value, true);
        }

        /// <summary>An empty list of objects of any class.</summary>
        public IObjectList CreateUntypedObjectList(bool removeDeletedObjects) => new FreeStandingObjectList(null, removeDeletedObjects);

        /// <summary>An empty list of variables.</summary>
        public IModifiableVariableList CreateVariableList() => new VariableList();

        /// <summary>The result of checking a constraint on an object, as a constant.</summary>
        public IElement CreateConstraintCheck(object result, IConstraint constraint, IObjectInstance subject) => CreateConstant(result);
    }
}
