/*
 * Presents one cached object as a read-only element, a property collection, a state-machine host
 * and an object container, all backed by the same class policy and frontside policy. Reads call
 * AutoSubscribe first, which registers the active subscriber for existence changes, and then
 * return the frontend object that get_EnsuredLoopBack creates lazily. Properties are adapters
 * built from the class policy's member policies, and MemberChanged sends change notices through
 * the lazily created publisher. Delete first runs a cascading check (InternalCanDelete) and then,
 * inside one undo transaction, runs PreDelete, DeleteLinks and EndDelete while the object sits on
 * the cache's delete stack.
 */
namespace Eco.Internal {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Eco;
    using Eco.Cache;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.Support;
    using Eco.UmlRt;
    using Eco.Internal.Units;
    
    /// <summary>
    /// Instance state is three fields: the class policy, set once by the constructor, and the
    /// frontend object and the publisher, both created on first use.
    /// </summary>
    [TUnitName("Eco.Internal.FrontsidePolicy")]
    public class DefaultFrontsideLocator : Locator, IElement, IObjectInstance, IFeatured, IContent, IPropertyCollection, IStateMachineAccess, IObjectContainer, IObject {
        /// <summary>
        /// Frontend object for this locator; stays null until get_EnsuredLoopBack creates it or
        /// set_LoopBack assigns it, and AssertLoopbackUnassigned throws once it is set.
        /// </summary>
        private ILoopBack fLoopBack;
        /// <summary>
        /// Subscriptions keyed by qualifier: the existence qualifier, the property-change qualifier
        /// or a structural feature; stays null until the Publishers property is first read.
        /// </summary>
        private QualifiedPublisher fPublishers;
        /// <summary>
        /// Source of the UML class, the member policies, the owning frontside policy and the
        /// frontend-object factory; no shown code changes it after the constructor.
        /// </summary>
        private ClassFrontsidePolicy fClassPolicy;
        
        /// <summary>
        /// Always ObjectType. IsEqual depends on this: another element is compared as an object
        /// only when it reports this content type.
        /// </summary>
        public ContentType get_ContentType() {
            ContentType result = ContentType.ObjectType;
            return result;
        }
        
        public bool get_IsProperty() {
            bool result = false;
            return result;
        }
        
        /// <summary>
        /// Always true, and the setters agree with it: AsObject, Assign, Clear and ObjectInstance
        /// all throw NotSupportedException.
        /// </summary>
        public bool get_ReadOnly() {
            bool result = true;
            return result;
        }
        
        /// <summary>
        /// The active subscriber, if there is one, is registered for existence changes before the
        /// value is read, so a binding on this element hears about deletion.
        /// </summary>
        public object get_AsObject() {
            AutoSubscribe();
            object result = GetAsObject();
            return result;
        }
        
        /// <summary>
        /// The frontend object is cast straight to T, so a T it does not convert to raises
        /// InvalidCastException.
        /// </summary>
        public T GetValue<T>() {
            T result;
            result = default(T);
            AutoSubscribe();
            result = ((T)(GetAsObject()));
            return result;
        }
        
        /// <summary>
        /// Always throws, because set_AsObject rejects every write on this read-only element.
        /// </summary>
        public void SetValue<T>(T value) {
            set_AsObject(value);
        }
        
        /// <summary>
        /// Wraps the single frontend object in a new list, which has one item, or no items if the
        /// frontend object is null.
        /// </summary>
        public IList<T> GetAsIList<T>() {
            AutoSubscribe();
            List<T> lResult;
            object lObj = GetAsObject();
            lResult = new List<T>();
            if ((lObj != null)) {
                lResult.Add(((T)(lObj)));
            }
            IList<T> result = lResult;
            return result;
        }
        
        public void set_AsObject(object value) {
            throw new NotSupportedException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
        }
        
        public bool get_Mutable() {
            bool result = false;
            return result;
        }
        
        /// <summary>
        /// With readonly true this locator itself is returned; with false a new variable of the
        /// object's class is created and assigned this object, giving the caller an element it can
        /// change.
        /// </summary>
        public IElement CloneValue(bool @readonly) {
            AutoSubscribe();
            IElement result;
            if (@readonly) {
                result = this;
            }
            else {
                result = FrontsidePolicy.VariableFactory.CreateVariable(get_UMLClass());
                result.Assign(this);
            }
            return result;
        }
        
        /// <summary>
        /// Returns a constant ordered set whose only member is this object, typed by the
        /// ordered-set kind of this class's collection type.
        /// </summary>
        public IElementCollection GetAsCollection() {
            IElementCollection result;
            IObject[] objects = new IObject[1];
            AutoSubscribe();
            objects[0] = this;
            result = ((IElementCollection)(FrontsidePolicy.VariableFactory.CreateConstant(get_UMLType().CollectionType.CollectionKinds.OrderedSetType, objects)));
            return result;
        }
        
        IClassifier IElement.UmlType {
            get {
                IClassifier result = ClassPolicy.UmlClass;
                return result;
            }
        }
        
        /// <summary>
        /// Two elements are equal only when the other is an object element whose instance maps,
        /// through the frontside policy, to this very locator. An object element without an
        /// instance gives a null locator and so compares unequal, and any non-object element is
        /// unequal.
        /// </summary>
        public bool IsEqual(IElement element) {
            Locator lo;
            bool result;
            if ((element.ContentType == ContentType.ObjectType)) {
                IObjectInstance aIObject = ((IObject)(element)).ObjectInstance;
                if ((aIObject != null)) {
                    lo = FrontsidePolicy.LocatorForIObject(aIObject);
                }
                else {
                    lo = null;
                }
                result = EcoSupport.ReferenceEqualsFix(lo, this);
            }
            else {
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// The default reference hash fits IsEqual, which is true only for the same locator
        /// instance.
        /// </summary>
        public int GetIsEqualHashCode() {
            int result = this.GetHashCode();
            return result;
        }
        
        public void Assign(IElement element) {
            throw new NotSupportedException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
        }
        
        /// <summary>
        /// Subscribers are stored under the existence qualifier, so AutoSubscribe and every read
        /// that calls it land here.
        /// </summary>
        public void SubscribeToValue(ISubscriber subscriber) {
            Publishers.AddSubscription(DefaultFrontsidePolicy.C_ExistenceQualifier, subscriber);
        }
        
        IClass IObjectContainer.UmlClass {
            get {
                IClass result = ClassPolicy.UmlClass;
                return result;
            }
        }
        
        /// <summary>
        /// The locator always holds exactly one object; the deletion helpers use this count to tell
        /// a filled reference from an empty one.
        /// </summary>
        int IObjectContainer.Count {
            get {
                int result = 1;
                return result;
            }
        }
        
        public IObjectList GetAsList() {
            // The ordered set built by GetAsCollection is cast to a list.
            IObjectList result = ((IObjectList)(GetAsCollection()));
            return result;
        }
        
        public void Clear() {
            throw new NotSupportedException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
        }
        
        public IEcoServiceProvider get_ServiceProvider() {
            IEcoServiceProvider result = FrontsidePolicy.ServiceProvider;
            return result;
        }
        
        /// <summary>
        /// The existence state is read from the cache after subscribing, so a later deletion
        /// notifies the caller.
        /// </summary>
        public bool get_Deleted() {
            AutoSubscribe();
            bool result = (FrontsidePolicy.Cache.GetExistenceState(this) == ExistenceState.Deleted);
            return result;
        }
        
        /// <summary>
        /// True exactly when the full cascading check finds no blocking reason; that check runs
        /// again on every call.
        /// </summary>
        public bool get_IsDeletable() {
            bool result = (get_NonDeletableReason() == null);
            return result;
        }
        
        public INonDeletableReason get_NonDeletableReason() {
            AutoSubscribe();
            // A fresh checked-objects list makes the walk start with nothing visited, and cascade
            // is turned on.
            INonDeletableReason result = InternalCanDelete(new ArrayList(), true);
            return result;
        }
        
        public void Delete() {
            // An object already on the delete stack is being deleted further up the call chain
            // (for example through a cascade that loops back to it), so the call returns without
            // doing anything and the recursion stops.
            if ((FrontsidePolicy.Cache.DeleteStack.Contains(this) == false)) {
                if (get_Deleted()) {
                    throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotDeleteDeletedObject"));
                }
                else {
                    NonDeletableReason nonDeletableReason = InternalCanDelete(new ArrayList(), true);
                    if ((nonDeletableReason != null)) {
                        // The message names the class of the blocking object and the association
                        // end that blocks it; that object may be one reached through a cascade
                        // rather than this one.
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotDeleteObject"), ((IObjectContainer)(nonDeletableReason.get_Obj())).UmlClass.Name, nonDeletableReason.get_AssociationEnd().Name));
                    }
                    else {
                        IUndoService undoService;
                        undoService = FrontsidePolicy.UndoService;
                        // All of the deletion work is one undo transaction: any exception rolls it
                        // back and is rethrown, and a commit happens only after a full run.
                        try {
                            undoService.StartTransaction();
                            try {
                                // Pushed before PreDelete and link removal so nested Delete calls
                                // that reach this object return at once; the finally block pops it
                                // even when a step fails.
                                FrontsidePolicy.Cache.DeleteStack.Add(this);
                                // Order matters: PreDelete sees the object with its links still
                                // intact, DeleteLinks then cascades or clears them, and EndDelete
                                // changes the cache state last.
                                PreDelete();
                                DeleteLinks(this);
                                EndDelete();
                            }
                            finally {
                                FrontsidePolicy.Cache.DeleteStack.Remove(this);
                            }
                            undoService.CommitTransaction();
                        } catch (Exception) {
                            undoService.RollbackTransaction();
                            throw;
                        }
                    }
                }
            }
        }
        
        public IObjectInstance get_ObjectInstance() {
            IObjectInstance result = this;
            return result;
        }
        
        public void set_ObjectInstance(IObjectInstance value) {
            throw new NotSupportedException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
        }
        
        public string get_DefaultStringRepresentation() {
            AutoSubscribe();
            string result = default(string);
            // Evaluates the class's DefaultStringRepresentation OCL expression with this object as
            // context. A null result yields null, a result holding a null value yields an empty
            // string, and anything else yields its ToString.
            IElement temp = EcoServiceHelper.GetOclService(this).Evaluate(this, get_UMLClass().DefaultStringRepresentation);
            if (((object.ReferenceEquals(temp, null) == false) 
                        && (object.ReferenceEquals(temp.AsObject, null) == false))) {
                result = temp.AsObject.ToString();
            }
            else {
                if ((object.ReferenceEquals(temp, null) == false)) {
                    result = "";
                }
            }
            return result;
        }
        
        public IObjectProvider get_AsIObjectProvider() {
            // The frontend object, created if needed, serves as the object provider.
            IObjectProvider result = get_EnsuredLoopBack();
            return result;
        }
        
        public IObjectStateMachine get_StateMachine() {
            // A new state-machine wrapper is made on every call; none is cached on the locator.
            IObjectStateMachine result = new ObjectStateMachine(this);
            return result;
        }
        
        /// <summary>
        /// Takes raw .NET arguments. A trigger is fired on the state machine and the result is
        /// null. A method with an Implementation has its arguments turned into elements and goes to
        /// the element overload. Otherwise the MethodInfo is invoked by reflection on the frontend
        /// object, and failing that the return value is the simple return type's default content,
        /// or null.
        /// </summary>
        public object Invoke(IMethod method, object[] parameters) {
            int i;
            object result;
            IElement[] parametersElement =  null;
            if (method.IsTrigger) {
                get_StateMachine().Trigger(method.Name, parameters);
                result = null;
            }
            else {
                if ((method.Implementation != null)) {
                    IVariableFactoryService aVariableFactory = FrontsidePolicy.VariableFactory;
                    // Each argument index is also used on method.Parameters, so the argument array
                    // must not be longer than the declared parameter list; a null array means no
                    // arguments.
                    parametersElement = new IElement[((parameters != null) 
                                ? parameters.Length
                                : 0)];
                    for (i = 0; (i <= (((parameters != null) 
                                    ? parameters.Length
                                    : 0) 
                                - 1)); i = (i + 1)) {
                        parametersElement[i] = aVariableFactory.CreateVariable(method.Parameters[i].Type);
                        if ((parameters[i] != null)) {
                            // The classifier for the argument's runtime type converts the value
                            // into the parameter's declared type. A null argument is not converted
                            // and leaves the new variable at its initial value.
                            IClassifier lType = FrontsidePolicy.TypeSystem.GetClassifierByType(parameters[i].GetType());
                            parametersElement[i].AsObject = lType.ConvertAsObject(parameters[i], method.Parameters[i].Type);
                        }
                    }
                    // The element overload sees an Implementation and evaluates it, so the two
                    // Invoke overloads never bounce back and forth: the object overload forwards
                    // only when Implementation is set, and the element overload forwards only when
                    // it is not.
                    result = Invoke(method, parametersElement);
                }
                else {
                    if ((method.MethodInfo != null)) {
                        // The frontend object is the reflection target, so the CLR method runs on
                        // the generated object; the raw arguments pass through unchanged.
                        result = method.MethodInfo.Invoke(GetAsObject(), parameters);
                    }
                    else {
                        if ((method.ReturnType is ISimpleType)) {
                            result = ((ISimpleType)(method.ReturnType)).DefaultContent;
                        }
                        else {
                            result = null;
                        }
                    }
                }
            }
            return result;
        }
        
        public object Invoke(string methodName, object[] parameters) {
            object result;
            // The method is looked up by name in AllMethods; an unknown name raises
            // ArgumentException that names both the class and the method.
            IMethod method = get_UMLClass().AllMethods.GetItemByName(methodName);
            if ((method == null)) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sUnknownMethodOnClass"), get_UMLClass().Name, methodName), "methodName");
            }
            result = Invoke(method, parameters);
            return result;
        }
        
        /// <summary>
        /// Takes element arguments. A method with an Implementation has its body evaluated by the
        /// action language service, with this object as context and each argument bound under its
        /// declared parameter name. Without an Implementation, the elements are unwrapped to raw
        /// values and passed to the object overload.
        /// </summary>
        public object Invoke(IMethod method, IElement[] parameters) {
            int i;
            object result;
            object[] parametersObject =  null;
            if (method.IsTrigger) {
                get_StateMachine().Trigger(method.Name, parameters);
                result = null;
            }
            else {
                if ((method.Implementation != null)) {
                    IModifiableVariableList aVariableList;
                    IActionLanguageService aExecutor;
                    IVariableFactoryService aVariableFactory = FrontsidePolicy.VariableFactory;
                    aExecutor = FrontsidePolicy.ActionLanguageService;
                    aVariableList = aVariableFactory.CreateVariableList();
                    for (i = 0; (i <= (((parameters != null) 
                                    ? parameters.Length
                                    : 0) 
                                - 1)); i = (i + 1)) {
                        aVariableList.Add(method.Parameters[i].Name, parameters[i]);
                    }
                    // The result of the evaluation is handed back as a raw object, not as an
                    // element.
                    result = aExecutor.Evaluate(this, method.Implementation.Body, aVariableList).AsObject;
                }
                else {
                    parametersObject = new object[((parameters != null) 
                                ? parameters.Length
                                : 0)];
                    for (i = 0; (i <= (((parameters != null) 
                                    ? parameters.Length
                                    : 0) 
                                - 1)); i = (i + 1)) {
                        parametersObject[i] = parameters[i].AsObject;
                    }
                    result = Invoke(method, parametersObject);
                }
            }
            return result;
        }
        
        /// <summary>
        /// A query with an Implementation is evaluated by the OCL service with both subscribers
        /// attached to the evaluation. Any other method runs through Invoke inside an
        /// auto-subscription context for resubscribeSubscriber, so reads during the call that use
        /// AutoSubscribe register that subscriber. The context is disposed in finally even if the
        /// call throws.
        /// </summary>
        public object InvokeQuery(IMethod method, IElement[] parameters, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber) {
            int i;
            object result;
            if (((method.IsQuery == true) 
                        && (method.Implementation != null))) {
                IModifiableVariableList aVariableList;
                IOclService aOcl;
                IVariableFactoryService aVariableFactory = FrontsidePolicy.VariableFactory;
                aOcl = FrontsidePolicy.OclService;
                aVariableList = aVariableFactory.CreateVariableList();
                for (i = 0; (i <= (((parameters != null) 
                                ? parameters.Length
                                : 0) 
                            - 1)); i = (i + 1)) {
                    aVariableList.Add(method.Parameters[i].Name, parameters[i]);
                }
                result = aOcl.EvaluateAndSubscribe(this, aVariableList, method.Implementation.Body, reevaluateSubscriber, resubscribeSubscriber).AsObject;
            }
            else {
                IAutoSubscriptionContext subscriptionContext = FrontsidePolicy.AutoSubscriptionService.StartSubscribe(resubscribeSubscriber);
                try {
                    result = Invoke(method, parameters);
                }
                finally {
                    ((IDisposable)(subscriptionContext)).Dispose();
                    subscriptionContext = null;
                }
            }
            return result;
        }
        
        /// <summary>
        /// The locator itself acts as the property collection, so properties are created on demand
        /// and never stored.
        /// </summary>
        public IPropertyCollection get_Properties() {
            IPropertyCollection result = this;
            return result;
        }
        
        int IPropertyCollection.Count {
            get {
                // One property for each entry in the class's AllStructuralFeatures; the deletion
                // loops rely on property i and feature i matching.
                int result = get_UMLClass().AllStructuralFeatures.Count;
                return result;
            }
        }
        
        /// <summary>
        /// The index here is the position in AllStructuralFeatures, not the loopback index that
        /// GetByLoopbackIndex and get_MemberByIndex take.
        /// </summary>
        public IProperty get_Item(int Index) {
            IProperty result = GetItem(ClassPolicy.GetMemberPolicy(Index));
            return result;
        }
        
        public IProperty get_Item(IStructuralFeature feature) {
            // The feature is resolved by its IndexInAllStructuralFeatures, so any feature object
            // with a valid index selects the member at that position.
            IProperty result = GetItem(ClassPolicy.GetMemberPolicy(feature.IndexInAllStructuralFeatures));
            return result;
        }
        
        public IProperty get_Item(string Name) {
            IProperty result;
            // An unknown name raises ArgumentException that names the class and the requested
            // member.
            IStructuralFeature feature = get_UMLClass().AllStructuralFeatures.GetItemByName(Name);
            if ((feature == null)) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sNoMemberWithName"), get_UMLClass().Name, Name));
            }
            result = get_Item(feature);
            return result;
        }
        
        public IProperty GetByLoopbackIndex(int LoopbackIndex) {
            IProperty result = GetItem(ClassPolicy.GetMemberPolicyByLoopbackIndex(LoopbackIndex));
            return result;
        }
        
        public void SubscribeToPropertyChanged(ISubscriber subscriber) {
            // MemberChanged sends on this qualifier after each member change, so these subscribers
            // hear about every property of the object.
            Publishers.AddSubscription(DefaultFrontsidePolicy.C_PropertyValueChangeQualifier, subscriber);
        }
        
        /// <summary>
        /// Used by the frontend object to read a member through its loopback index. The active
        /// subscriber is registered for that one feature only, not for the whole object, and then
        /// the member policy fetches the value.
        /// </summary>
        public object get_MemberByIndex(int index) {
            MemberFrontsidePolicy aMemberPolicy = ClassPolicy.GetMemberPolicyByLoopbackIndex(index);
            object result;
            ISubscriber aSubscriber = FrontsidePolicy.AutoSubscriptionService.ActiveSubscriber;
            if ((aSubscriber != null)) {
                SubscribeToMember(aMemberPolicy.Feature, aSubscriber);
            }
            result = aMemberPolicy.RetrieveMemberValue(this);
            return result;
        }
        
        public void set_MemberByIndex(int index, object value) {
            // Writes through the member policy with the final flag false, while SetState passes
            // true for the same call.
            ClassPolicy.GetMemberPolicyByLoopbackIndex(index).ApplyMemberValue(this, value, false);
        }
        
        public IObjectInstance AsIObject() {
            IObjectInstance result = this;
            return result;
        }
        
        public void AssertLoopbackUnassigned() {
            // Guards against assigning a frontend object twice; it throws
            // InvalidOperationException as soon as one is set.
            if ((fLoopBack != null)) {
                throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sInvalidCallToInternalConstructor"));
            }
        }
        
        public void LoopbackValid() {
            // Runs state-machine initialization only for classes that have a state machine; for
            // any other class it does nothing.
            if ((get_UMLClass().StateMachine != null)) {
                new ObjectStateMachine(this).InitializeObject();
            }
        }
        
        /// <summary>
        /// Applies each part of the state's representation to the attribute that part names,
        /// through that attribute's member policy with the flag true. The enumerator is disposed in
        /// finally if it supports IDisposable.
        /// </summary>
        public void SetState(IState state) {
            int aIndex;
            IEnumerator enumerator = ((IEnumerable)(state.Representation)).GetEnumerator();
            try {
                IStateRepresentationPart stateRepresentationPart;
                while (enumerator.MoveNext()) {
                    stateRepresentationPart = enumerator.Current as IStateRepresentationPart;
                    aIndex = stateRepresentationPart.Attribute.IndexInAllStructuralFeatures;
                    ClassPolicy.GetMemberPolicy(aIndex).ApplyMemberValue(this, stateRepresentationPart.Value, true);
                }
            }
            finally {
                IDisposable enumeratorDisposable = enumerator as IDisposable;
                if (enumeratorDisposable != null) enumeratorDisposable.Dispose();
                enumerator = null;
            }
        }
        
        public IObjectInstance GetOwner() {
            IObjectInstance result = this;
            return result;
        }
        
        public IUndoService get_UndoService() {
            IUndoService result = FrontsidePolicy.UndoService;
            return result;
        }
        
        /// <summary>
        /// Lazy creation: the first call asks the class policy to build the frontend object for
        /// this locator, and later calls return that same object until set_LoopBack replaces it.
        /// </summary>
        public ILoopBack get_EnsuredLoopBack() {
            if ((fLoopBack == null)) {
                fLoopBack = ((ILoopBack)(ClassPolicy.CreateFrontendObject(this)));
            }
            ILoopBack result = fLoopBack;
            return result;
        }
        
        public void set_LoopBack(ILoopBack value) {
            fLoopBack = value;
        }
        
        /// <summary>
        /// Picks the adapter by feature: attributes get an attribute adapter, association ends with
        /// an upper multiplicity of 1 get a single-reference adapter, and any other upper bound
        /// (for example 5 or unbounded) gets a list adapter. A new adapter is made on every call.
        /// </summary>
        private IProperty GetItem(MemberFrontsidePolicy MemberPolicy) {
            IProperty result;
            IStructuralFeature feature = MemberPolicy.Feature;
            if ((feature.FeatureType == FeatureType.AttributeType)) {
                result = new TBoldAttributePropertyAdapter(this, MemberPolicy);
            }
            else {
                if ((feature.Multiplicity.Upper == 1)) {
                    result = new TBoldObjectReferencePropertyAdapter(this, MemberPolicy);
                }
                else {
                    result = new TBoldObjectListPropertyAdapter(this, MemberPolicy);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Depth-first check that returns the first reason this object cannot be deleted, or null
        /// if there is none. CheckedObjects is shared across the whole walk, so an object met again
        /// returns null and cycles end. Non-derived member ends are checked by their delete action:
        /// Cascade checks the linked objects (only when cascade is on), Prohibit blocks as soon as
        /// the end is not empty, and other actions pass. Link-object ends always check their linked
        /// objects.
        /// </summary>
        private NonDeletableReason InternalCanDelete(ArrayList CheckedObjects, bool Cascade) {
            CascadeCheckState checkState = new CascadeCheckState();
            checkState.Cascade = Cascade;
            checkState.CheckedObjects = CheckedObjects;
            int i;
            NonDeletableReason result = null;
            if ((checkState.CheckedObjects.Contains(this) == false)) {
                checkState.CheckedObjects.Add(this);
                // The loop bound is the property count, which equals the AllStructuralFeatures
                // count, so index i selects both the feature and its property.
                for (i = 0; (i <= (get_Properties().Count - 1)); i = (i + 1)) {
                    IStructuralFeature aFeature = get_UMLClass().AllStructuralFeatures[i];
                    if ((aFeature.FeatureType == FeatureType.AssociationEndType)) {
                        IAssociationEnd aEnd = (aFeature as IAssociationEnd);
                        if (((aEnd.IsDerived == false) 
                                    && (aEnd.AssociationEndKind == AssociationEndKind.Member))) {
                            switch (aEnd.DeleteAction) {
                                case DeleteAction.Cascade:
                                    if (checkState.Cascade) {
                                        result = MemberCanDelete(ref checkState, get_Properties()[i]);
                                    }
                                    break;
                                case DeleteAction.Prohibit:
                                    // IsEmptyMember is false for a property that is not an object
                                    // container, so such a Prohibit end always blocks.
                                    if (IsEmptyMember(get_Properties()[i]) == false) {
                                        result = new NonDeletableReason(this, aEnd);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        else {
                            if ((aEnd.AssociationEndKind == AssociationEndKind.LinkObject)) {
                                result = MemberCanDelete(ref checkState, get_Properties()[i]);
                            }
                        }
                        // The scan stops at the first blocking reason, so any later ends are never
                        // checked.
                        if ((result != null)) {
                            break;
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Calls the optional pre-delete method from the class policy on the frontend object, with
        /// no arguments. Any failure is rethrown as EcoObjectDeleteException. Reflection wraps
        /// exceptions thrown by the target in TargetInvocationException, so the inner exception is
        /// passed on as the real cause, and the enclosing transaction in Delete then rolls back.
        /// </summary>
        private void PreDelete() {
            MethodInfo lMethodInfo = ClassPolicy.GetPreDeleteMethod();
            object[] lArgs =  null;
            if ((lMethodInfo != null)) {
                lArgs = new object[0];
                try {
                    lMethodInfo.Invoke(get_EnsuredLoopBack(), lArgs);
                } catch (Exception lException) {
                    if ((((lException as TargetInvocationException) != null) 
                                && (lException.InnerException != null))) {
                        throw new EcoObjectDeleteException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sPreDeleteFailed"), lException.InnerException);
                    }
                    else {
                        throw new EcoObjectDeleteException(Borland.Delphi.Units.System.LoadResString(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sPreDeleteFailed"), lException);
                    }
                }
            }
        }
        
        /// <summary>
        /// Marks the object deleted, then switches its persistence state. Current becomes Modified
        /// and the object stays in the cache so the deletion can be stored. Modified becomes
        /// Current and the object is destroyed. Any other state is left as it is and, since it is
        /// not Modified, the object is also destroyed.
        /// </summary>
        private void EndDelete() {
            ICache lCache = FrontsidePolicy.Cache;
            lCache.SetExistenceState(this, ExistenceState.Deleted);
            switch (lCache.GetPersistenceState(this)) {
                case PersistenceState.Current:
                    lCache.SetPersistenceState(this, PersistenceState.Modified);
                    break;
                case PersistenceState.Modified:
                    lCache.SetPersistenceState(this, PersistenceState.Current);
                    break;
                default:
                    break;
            }
            if ((lCache.GetPersistenceState(this) != PersistenceState.Modified)) {
                lCache.DestroyObject(this);
            }
        }
        
        private QualifiedPublisher GetPublishers() {
            if ((fPublishers == null)) {
                fPublishers = new QualifiedPublisher();
            }
            QualifiedPublisher result = fPublishers;
            return result;
        }
        
        /// <summary>
        /// Every value read calls this: when the auto-subscription service has an active
        /// subscriber, that subscriber is registered for existence changes; with none active,
        /// nothing happens.
        /// </summary>
        private void AutoSubscribe() {
            ISubscriber subs = FrontsidePolicy.AutoSubscriptionService.ActiveSubscriber;
            if ((subs != null)) {
                SubscribeToValue(subs);
            }
        }
        
        /// <summary>
        /// The element's value is the frontend object, which is created on first request.
        /// </summary>
        private object GetAsObject() {
            object result = get_EnsuredLoopBack();
            return result;
        }
        
        /// <summary>
        /// The owner must be a DefaultFrontsidePolicy (the cast throws otherwise). Only the class
        /// policy is set here; the frontend object and the publisher stay null until first needed.
        /// </summary>
        public DefaultFrontsideLocator(object owner, IClass UmlClass) {
            DefaultFrontsidePolicy lOwner = ((DefaultFrontsidePolicy)(owner));
            fClassPolicy = lOwner.GetClassPolicy(UmlClass);
        }
        
        [Browsable(false)]
        public DefaultFrontsidePolicy FrontsidePolicy {
            get {
                // The owning policy is reached through the class policy, so it and the class
                // policy never get out of step.
                DefaultFrontsidePolicy result = ClassPolicy.Owner;
                return result;
            }
        }
        
        /// <summary>
        /// The incoming feature is swapped for this class's own feature at the same index, because
        /// subscriptions are keyed by feature object and SubscribeToMember stores that same
        /// instance. Feature subscribers are notified first, with the property as sender, and then
        /// property-change subscribers, with this object as sender; both get the same event
        /// arguments.
        /// </summary>
        public void MemberChanged(IStructuralFeature MemberRtInfo) {
            MemberRtInfo = get_UMLClass().AllStructuralFeatures[MemberRtInfo.IndexInAllStructuralFeatures];
            ElementChangedEventArgs e;
            IProperty _property = get_Properties()[MemberRtInfo];
            IElement element = _property;
            e = new ElementChangedEventArgs(element);
            Publishers.Send(MemberRtInfo, _property, e);
            Publishers.Send(DefaultFrontsidePolicy.C_PropertyValueChangeQualifier, this, e);
        }
        
        public void SubscribeToMember(IStructuralFeature member, ISubscriber subscriber) {
            // Normalized the same way as in MemberChanged, so the subscription key matches the
            // feature later used to send.
            member = get_UMLClass().AllStructuralFeatures[member.IndexInAllStructuralFeatures];
            Publishers.AddSubscription(member, subscriber);
        }
        
        [Browsable(false)]
        public QualifiedPublisher Publishers {
            get {
                // The publisher is created on first access, so objects nobody subscribes to never
                // get one.
                QualifiedPublisher result = GetPublishers();
                return result;
            }
        }
        
        [Browsable(false)]
        public ClassFrontsidePolicy ClassPolicy {
            get {
                ClassFrontsidePolicy result = fClassPolicy;
                return result;
            }
        }
        
        /// <summary>
        /// List members are loaded in full first, then emptied from the last index down: each
        /// object is unlinked and then deleted, so the items left never shift. For a single
        /// reference, the target is saved, the link cleared and the saved object deleted if there
        /// was one. Objects already being deleted return at once from Delete because of the delete
        /// stack.
        /// </summary>
        private static void DeleteMemberObjects(IProperty Member) {
            int i;
            IObjectList objectList;
            IObject o;
            if ((Member.ContentType == ContentType.List)) {
                objectList = (Member as IObjectList);
                objectList.EnsureRange(0, (objectList.Count - 1));
                while ((objectList.Count > 0)) {
                    i = (objectList.Count - 1);
                    o = objectList[i];
                    objectList.RemoveAt(i);
                    o.Delete();
                }
            }
            else {
                if ((Member.ContentType == ContentType.ObjectType)) {
                    o = ((IObject)(Member)).ObjectInstance;
                    ((IObjectContainer)(Member)).Clear();
                    if (((o != null) 
                                && (((IObjectContainer)(o)).Count > 0))) {
                        o.Delete();
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs after the checks in InternalCanDelete have passed. For each non-derived member end,
        /// Cascade deletes the linked objects and LinkOnly just clears the links; other actions,
        /// such as Prohibit, leave the end alone, since the check already found it empty. InnerLink
        /// ends are set to null through their member policy.
        /// </summary>
        private static void DeleteLinks(DefaultFrontsideLocator Self) {
            int i;
            for (i = 0; (i <= (((IPropertyCollection)(Self)).Count - 1)); i = (i + 1)) {
                IStructuralFeature feature = Self.get_UMLClass().AllStructuralFeatures[i];
                if ((feature.FeatureType == FeatureType.AssociationEndType)) {
                    IAssociationEnd assocEnd = (feature as IAssociationEnd);
                    if ((assocEnd.IsDerived == false)) {
                        if ((assocEnd.AssociationEndKind == AssociationEndKind.Member)) {
                            switch (assocEnd.DeleteAction) {
                                case DeleteAction.Cascade:
                                    DeleteMemberObjects(Self.get_Properties()[i]);
                                    break;
                                case DeleteAction.LinkOnly:
                                    ((IObjectContainer)(Self.get_Properties()[feature.IndexInAllStructuralFeatures])).Clear();
                                    break;
                                default:
                                    break;
                            }
                        }
                        else {
                            if ((assocEnd.AssociationEndKind == AssociationEndKind.InnerLink)) {
                                Self.ClassPolicy.GetMemberPolicy(i).ApplyMemberValue(Self, null, false);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only object containers can be empty; any other property counts as non-empty.
        /// </summary>
        private static bool IsEmptyMember(IProperty Member) {
            bool result = false;
            if ((Member is IObjectContainer)) {
                result = ((Member as IObjectContainer).Count == 0);
            }
            return result;
        }
        
        /// <summary>
        /// Runs InternalCanDelete on each object linked through the member, sharing the checked
        /// list so cycles end. A list is loaded in full and checked item by item, stopping at the
        /// first reason; a single reference is checked only when it holds an object. Each linked
        /// object must be a DefaultFrontsidePolicy locator, because the cast throws otherwise.
        /// </summary>
        private static NonDeletableReason MemberCanDelete(ref CascadeCheckState checkState, IProperty Member) {
            NonDeletableReason result = null;
            if ((Member is IObjectList)) {
                int i;
                IObjectList lObjectList = (Member as IObjectList);
                lObjectList.EnsureRange(0, (lObjectList.Count - 1));
                for (i = 0; (i <= (lObjectList.Count - 1)); i = (i + 1)) {
                    result = ((DefaultFrontsideLocator)(lObjectList[i])).InternalCanDelete(checkState.CheckedObjects, checkState.Cascade);
                    if ((result != null)) {
                        break;
                    }
                }
            }
            else {
                if (((Member is IObject) 
                            && (((IObjectContainer)(Member as IObject)).Count == 1))) {
                    result = ((DefaultFrontsideLocator)((Member as IObject).ObjectInstance)).InternalCanDelete(checkState.CheckedObjects, checkState.Cascade);
                }
            }
            return result;
        }

        /// <summary>The object's class.</summary>
        public override IClass get_UMLClass() => ClassPolicy.UmlClass;
        /// <summary>
        /// These explicit interface members only forward to the public get_ and set_ methods above,
        /// so all behaviour (subscription, read-only rejection) stays in one place.
        /// </summary>
        object IElement.AsObject { get => get_AsObject(); set => set_AsObject(value); }
        ContentType IElement.ContentType => get_ContentType();
        bool IElement.ReadOnly => get_ReadOnly();
        bool IElement.Mutable => get_Mutable();
        IObjectInstance IObject.ObjectInstance => get_ObjectInstance();
        IObject IObjectProvider.AsIObject() => AsIObject();
        IObject IContent.AsIObject() => AsIObject();
        IClass IObjectInstance.UmlClass => get_UMLClass();
        IEcoServiceProvider IObjectInstance.ServiceProvider => get_ServiceProvider();
        IPropertyCollection IFeatured.Properties => get_Properties();
        IProperty IPropertyCollection.this[int index] => get_Item(index);
        IProperty IPropertyCollection.this[string name] => get_Item(name);
        IProperty IPropertyCollection.this[IStructuralFeature feature] => get_Item(feature);
        /// <summary>
        /// Yields the properties in AllStructuralFeatures order, creating a new adapter for each
        /// one through get_Item(int).
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < get_UMLClass().AllStructuralFeatures.Count; i++)
            {
                yield return get_Item(i);
            }
        }
    }
}
