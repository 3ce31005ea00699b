namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>
    /// What the operations work with: the model's standard types, value helpers and the services of
    /// the space (set by the space after the OCL service is made).
    /// </summary>
    [TUnitName("Eco.Internal.BoldOcl")]
    public class TBoldOclSymbolHelp : IOclOperationSupport
    {
        private readonly IEcoTypeSystem fModel;

        /// <summary>
        /// Support over a model. Evaluation needs at least the model's Boolean type; without it
        /// canEvaluate is cleared (expressions can still be parsed).
        /// </summary>
        public TBoldOclSymbolHelp(IEcoTypeSystem model, IOclService oclService, ref bool canEvaluate)
        {
            fModel = model;
            OclService = oclService;
            BooleanType = TypeOf(typeof(bool));
            IntegerType = TypeOf(typeof(int));
            RealType = TypeOf(typeof(double));
            StringType = TypeOf(typeof(string));
            DateTimeType = TypeOf(typeof(DateTime));
            TimeSpanType = TypeOf(typeof(TimeSpan));
            StringListType = StringType == null ? TOclType.AnyListType() : ((TOclType)StringType).CollectionType();
            if (BooleanType == null)
            {
                canEvaluate = false;
            }
        }

        private IOclType TypeOf(Type type)
        {
            IClassifier classifier = fModel?.GetClassifierByType(type);
            return classifier == null ? null : new TOclType(classifier);
        }

        /// <summary>Boolean.</summary>
        public IOclType BooleanType { get; }

        /// <summary>Integer.</summary>
        public IOclType IntegerType { get; }

        /// <summary>Real.</summary>
        public IOclType RealType { get; }

        /// <summary>String.</summary>
        public IOclType StringType { get; }

        /// <summary>Date and time.</summary>
        public IOclType DateTimeType { get; }

        /// <summary>Time of day.</summary>
        public IOclType TimeSpanType { get; }

        /// <summary>The type of type values.</summary>
        public IOclType TypeType
        {
            get { return TOclType.TypeType(); }
        }

        /// <summary>A collection of anything.</summary>
        public IOclType ListType
        {
            get { return TOclType.AnyListType(); }
        }

        /// <summary>A collection of strings.</summary>
        public IOclType StringListType { get; }

        /// <summary>A collection of constraint checks: one Boolean per constraint, true where it holds.</summary>
        public IOclType ConstraintListType
        {
            get { return BooleanType == null ? TOclType.AnyListType() : ((TOclType)BooleanType).CollectionType(); }
        }

        /// <summary>The model.</summary>
        public IEcoTypeSystem Model
        {
            get { return fModel; }
        }

        /// <summary>The OCL service that evaluates expressions.</summary>
        public IOclService OclService { get; }

        /// <summary>Makes variables and constants.</summary>
        public IVariableFactoryService VariableFactory { get; set; }

        /// <summary>Makes objects.</summary>
        public IObjectFactoryService ObjectFactory { get; set; }

        /// <summary>External ids of objects.</summary>
        public IExternalIdService ExternalIdService { get; set; }

        /// <summary>The lists of objects of a class.</summary>
        public IExtentService ExtentService { get; set; }

        /// <summary>The persistence of the space.</summary>
        public IPersistenceService PersistenceService { get; set; }

        /// <summary>Versions of objects.</summary>
        public IVersionService VersionService { get; set; }

        /// <summary>Subscription to what an evaluation reads.</summary>
        public IAutoSubscriptionService AutoSubscriptionService { get; set; }

        /// <summary>Undo transactions.</summary>
        public IUndoService UndoService { get; set; }

        /// <summary>The boolean a slot holds (null counts as false).</summary>
        public bool GetAsBoolean(IOclValue value)
        {
            object held = value.Element?.AsObject;
            return held is bool b && b;
        }

        /// <summary>The collection a slot holds, or null.</summary>
        public IElementCollection GetAsList(IOclValue value)
        {
            return value.Element as IElementCollection ?? value.Element?.GetAsCollection();
        }

        /// <summary>Moves an owned value into the destination, or clones a referenced one.</summary>
        public void TransferOrClone(IOclValue source, IOclValue destination)
        {
            if (source.OwnsValue)
            {
                source.TransferValue(destination);
            }
            else
            {
                destination.SetOwnedElement(source.Element?.CloneValue(false));
            }
        }

        /// <summary>Puts a new boolean in a slot.</summary>
        public void MakeNewBoolean(IOclValue destination, bool value)
        {
            destination.SetOwnedElement(CreateNewConstant(BooleanType, value));
        }

        /// <summary>
        /// A new variable of a type, made by the variable factory; a collection is kept by the
        /// evaluator itself, as the factory's variables hold one value.
        /// </summary>
        public IElement CreateNewVariable(IOclType oclType)
        {
            if (oclType.IsListType())
            {
                return new OclElementList(oclType.HasUmlType() ? (ICollectionType)oclType.UMLType : null);
            }
            if (VariableFactory == null)
            {
                return new OclVariable(oclType.HasUmlType() ? oclType.UMLType : null, null);
            }
            return VariableFactory.CreateVariable(oclType.UMLType);
        }

        /// <summary>
        /// A new constant of a type holding a value, made by the variable factory; with no factory
        /// the evaluator keeps the value itself.
        /// </summary>
        public IElement CreateNewConstant(IOclType oclType, object value)
        {
            IClassifier type = oclType != null && oclType.HasUmlType() ? oclType.UMLType : null;
            if (VariableFactory == null)
            {
                return type is IDataType || type == null ? new PrimitiveConstantImpl(null, type as IDataType, value) : (IElement)new OclVariable(type, value);
            }
            return type != null ? VariableFactory.CreateConstant(type, value) : VariableFactory.CreateConstant(value);
        }

        /// <summary>The OCL type of a model type.</summary>
        public IOclType GetOclTypeFor(IClassifier classifier)
        {
            return new TOclType(classifier);
        }

        /// <summary>The value of an element converted to a type.</summary>
        public object ConvertElement(IOclType oclType, IElement element)
        {
            return oclType.UMLType.ConvertAsObject(element.AsObject, element.UmlType);
        }
    }
}
