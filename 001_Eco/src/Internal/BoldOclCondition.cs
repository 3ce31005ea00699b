/*
 * Represents an OCL condition as a tree of lightweight nodes, together with a list of variable
 * bindings that it exposes as external variables. TBoldOclCondition keeps the root node and the
 * Env list. Its AddToContext turns a single object or a list of objects into ObjectIds and appends
 * them to the inherited Context. Nodes link to each other through Child, Args, MemberOf, Qualifier
 * and LoopVar. AcceptVisitor uses double dispatch: each override calls its base first, so a
 * visitor gets one call per class level, from TBoldOLWNode down to the concrete class. No
 * AcceptVisitor descends into child nodes, so any walk of the tree is left to the visitor.
 */
using Eco.Cache;
using Eco.DataRepresentation;
using Eco.ObjectRepresentation;

namespace Eco.Internal {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using Borland.Delphi;
    using Eco.Framework;
    using Eco.Internal.Units;
    using Eco.Persistence;
    using Eco.UmlRt;
    
    /// <summary>
    /// Adds a node tree and an external-variable list to OclCondition. Callers assign RootNode and
    /// fill Env after construction, because the constructor sets neither.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOclCondition : OclCondition {
        
        /// <summary>
        /// Stays null until a caller assigns RootNode. Nothing in this class reads it.
        /// </summary>
        private TBoldOLWNode fRootNode;

        /// <summary>
        /// Created once in the constructor and never replaced, so Env and the external-variable
        /// methods below always see the same list instance.
        /// </summary>
        private TBoldOLWNodeList fEnv;

        public TBoldOclCondition(int ClassId, string Expression)
            : 
                base(ClassId, Expression) {
            // get_ExternalVariableCount reads fEnv.Count without a null check, so the list must
            // exist from construction on.
            this.fEnv = new TBoldOLWNodeList();
        }

        /// <summary>
        /// A null Element adds nothing. An object element adds at most one id. A list element adds
        /// one entry per item. Any other content type raises EBoldOCLError. Ids come from the cache
        /// through the element's locator, so the cache and the provider must describe the same
        /// objects.
        /// </summary>
        public void AddToContext(IElement Element, ICache cache, IObjectRepresentationProvider objRepProv) {

            if (Element != null) {
                if (Element.ContentType == ContentType.ctObject) {
                    // A null id, which principal_objectId returns for a null or empty instance, is
                    // skipped here, so the object branch never adds null to Context.
                    ObjectId objectId = principal_objectId(cache, objRepProv, ((IObject)Element).ObjectInstance);
                    if (objectId != null) {
                        this.Context.Add(objectId);
                    }
                }
                else {
                    if (Element.ContentType == ContentType.List) {
                        // The list element is used through both IElementCollection and
                        // ICollection, so it must implement both.
                        IElementCollection elements = (IElementCollection)(Element);
                        // Makes the whole range 0..Count-1 available before the loop indexes into
                        // it. For an empty list the call becomes EnsureRange(0, -1) and the loop
                        // body does not run.
                        elements.EnsureRange(0, ((ICollection)elements).Count - 1);
                        int lastIndex = ((ICollection)elements).Count - 1;
                        for (int index = 0; index <= lastIndex; index++) {
                            // Each item is cast to IObjectInstance, and the id is added exactly as
                            // returned. A null id is added here too, unlike in the single-object
                            // branch.
                            this.Context.Add(principal_objectId(cache, objRepProv, (IObjectInstance)elements[index]));
                        }
                    }
                    else {
                        if (Element != null) {
                            // The only message argument is the name of the element's UML type,
                            // taken through IModelElement.
                            object[] messageArgs = new object[] {((IModelElement)Element.UmlType).Name};
                            // The message text is looked up by resource key from BoldOclConst, and
                            // the type name above is passed as its format argument.
                            throw new EBoldOCLError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sNotAllowedForSQLEvaluation"), messageArgs, default(EBoldOCLError.ErrorOptions));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The count is the number of entries in Env, so it changes as callers add bindings to Env.
        /// </summary>
        public override int get_ExternalVariableCount() {
            return fEnv.Count;
        }

        /// <summary>
        /// Each Env entry is cast to IExternalVariable. TBoldOLWVariableBinding implements that
        /// interface, so Env entries must be bindings for this cast to succeed. An index outside
        /// 0..Count-1 fails in the ArrayList underneath.
        /// </summary>
        public override OclCondition.IExternalVariable GetExternalVariable(int index) {
            return (OclCondition.IExternalVariable)fEnv[index];
        }

        /// <summary>
        /// Hidden from design-time property browsing. It can be read and written freely, with no
        /// check on the value.
        /// </summary>
        [Browsable(false)]
        public TBoldOLWNode RootNode {
            get {
                return fRootNode;
            }
            set {
                fRootNode = value;
            }
        }

        /// <summary>
        /// Read-only reference: callers change the list's contents, never the list itself.
        /// </summary>
        [Browsable(false)]
        public TBoldOLWNodeList Env {
            get {
                return fEnv;
            }
        }
        
        /// <summary>
        /// Returns null when obj is null or its container count is 0. Otherwise the provider gives
        /// a locator, and the cache maps that locator to an ObjectId. For example, an instance
        /// whose Count is 0 yields null and is never sent to the cache.
        /// </summary>
        private static ObjectId principal_objectId(ICache cache, IObjectRepresentationProvider objRepProv, IObjectInstance obj) {
            ObjectId result;
            // Non-null instances are cast to IObjectContainer, so every instance passed in must
            // implement that interface.
            if (((obj != null) && (((IObjectContainer)(obj)).Count > 0))) {
                result = cache.GetIdByLocator(objRepProv.LocatorForIObject(obj));
            }
            else {
                result = null;
            }
            return result;
        }
    }
    
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public partial class TBoldOLWNode {
        
        /// <summary>
        /// Position is fixed at construction, since the property has only a getter.
        /// </summary>
        private int fPosition;

        public TBoldOLWNode(int Position)
            : 
                base() {
            fPosition = Position;
        }

        /// <summary>
        /// The root of the visit chain. Subclasses call this first, so VisitTBoldOLWNode runs for
        /// every node, whatever its concrete type.
        /// </summary>
        public virtual void AcceptVisitor(TBoldOLWNodeVisitor V) {
            V.VisitTBoldOLWNode(this);
        }
        
        [Browsable(false)]
        public int Position {
            get {
                return fPosition;
            }
        }

        /// <summary>
        /// Free and the members below pass straight through to TObjectHelper. Only FieldAddress and
        /// Dispatch use the instance.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The static members take a NodeClassRef, cast it to ClassHandle, and ask TObjectHelper
        /// about that class rather than about an instance.
        /// </summary>
        [TMethodAttribute(4)]
        public static string ClassName(NodeClassRef Self) {
            return TObjectHelper.ClassName((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(NodeClassRef Self, string Name) {
            return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public static ClassHandle ClassParent(NodeClassRef Self) {
            return TObjectHelper.ClassParent((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static Type ClassInfo(NodeClassRef Self) {
            return TObjectHelper.ClassInfo((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(NodeClassRef Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
        }

        [TMethodAttribute(4)]
        public static MemberInfo MethodAddress(NodeClassRef Self, string AName) {
            return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
        }

        [TMethodAttribute(4)]
        public static string MethodName(NodeClassRef Self, MemberInfo ACode) {
            return TObjectHelper.MethodName((ClassHandle)Self, ACode);
        }

        public object FieldAddress(string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public partial class TBoldOLWNodeVisitor {
        
        /// <summary>
        /// Every visit method is empty, so a subclass overrides only the node kinds it handles. For
        /// one node it receives several calls in order, from the general class to the specific one.
        /// </summary>
        protected internal virtual void VisitTBoldOLWNode(TBoldOLWNode N) {
        }

        protected internal virtual void VisitTBoldOLWListCoercion(TBoldOLWListCoercion N) {
        }

        protected internal virtual void VisitTBoldOLWOperation(TBoldOLWOperation N) {
        }

        protected internal virtual void VisitTBoldOLWIteration(TBoldOLWIteration N) {
        }

        protected internal virtual void VisitTBoldOLWMember(TBoldOLWMember N) {
        }

        protected internal virtual void VisitTBoldOLWLiteral(TBoldOLWLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWStrLiteral(TBoldOLWStrLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWDateLiteral(TBoldOLWDateLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWTimeLiteral(TBoldOLWTimeLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWFloatLiteral(TBoldOLWFloatLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWEnumLiteral(TBoldOLWEnumLiteral N) {
        }

        protected internal virtual void VisitTBoldOLWIntLiteral(TBoldOLWIntLiteral N) {
        }

        /// <summary>
        /// Called for loop variables as well as external bindings. An override can tell them apart
        /// with IsLoopVar.
        /// </summary>
        protected internal virtual void VisitTBoldOLWVariableBinding(TBoldOLWVariableBinding N) {
        }

        protected internal virtual void VisitTBoldOLWVariableReference(TBoldOLWVariableReference N) {
        }

        protected internal virtual void VisitTBoldOLWTypeNode(TBoldOLWTypeNode N) {
        }

        /// <summary>
        /// Same pass-through helpers as on TBoldOLWNode, typed by NodeVisitorClassRef.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The class reference is cast to ClassHandle before it goes to TObjectHelper.
        /// </summary>
        [TMethodAttribute(4)]
        public static string ClassName(NodeVisitorClassRef Self) {
            return TObjectHelper.ClassName((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(NodeVisitorClassRef Self, string Name) {
            return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public static ClassHandle ClassParent(NodeVisitorClassRef Self) {
            return TObjectHelper.ClassParent((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static Type ClassInfo(NodeVisitorClassRef Self) {
            return TObjectHelper.ClassInfo((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(NodeVisitorClassRef Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
        }

        [TMethodAttribute(4)]
        public static MemberInfo MethodAddress(NodeVisitorClassRef Self, string AName) {
            return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
        }

        [TMethodAttribute(4)]
        public static string MethodName(NodeVisitorClassRef Self, MemberInfo ACode) {
            return TObjectHelper.MethodName((ClassHandle)Self, ACode);
        }

        public object FieldAddress(string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
    /// <summary>
    /// Wraps exactly one child node, which is fixed at construction.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWListCoercion : TBoldOLWNode {
        
        private TBoldOLWNode fChild;

        public TBoldOLWListCoercion(int Position, TBoldOLWNode Child)
            : 
                base(Position) {
            fChild = Child;
        }

        /// <summary>
        /// Visit order is VisitTBoldOLWNode and then VisitTBoldOLWListCoercion. The Child is not
        /// visited from here.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWListCoercion(this);
        }
        
        [Browsable(false)]
        public TBoldOLWNode Child {
            get {
                return fChild;
            }
        }
    }
    
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWOperation : TBoldOLWNode {
        
        /// <summary>
        /// Starts empty. Arguments are appended afterwards through Args.Add, and their order is the
        /// list's insertion order.
        /// </summary>
        private TBoldOLWNodeList fArgs;

        private string fOperationName;

        public TBoldOLWOperation(int Position, string OperationName)
            : 
                base(Position) {
            fOperationName = OperationName;
            fArgs = new TBoldOLWNodeList();
        }

        /// <summary>
        /// Visit order is VisitTBoldOLWNode and then VisitTBoldOLWOperation. Arguments are not
        /// visited from here.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWOperation(this);
        }
        
        [Browsable(false)]
        public TBoldOLWNodeList Args {
            get {
                return fArgs;
            }
        }
        
        [Browsable(false)]
        public string OperationName {
            get {
                return fOperationName;
            }
        }
    }
    
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public partial class TBoldOLWNodeList {
        
        /// <summary>
        /// An untyped ArrayList. GetItem casts each entry back to TBoldOLWNode, so only nodes (or
        /// null) should be stored.
        /// </summary>
        private ArrayList fList;

        private TBoldOLWNode GetItem(int index) {
            return (TBoldOLWNode)fList[index];
        }

        private void PutItem(int index, TBoldOLWNode Value) {
            fList[index] = Value;
        }

        private int GetCount() {
            return fList.Count;
        }

        public TBoldOLWNodeList()
            : 
                base() {
            fList = new ArrayList();
        }

        /// <summary>
        /// Returns the zero-based index of the new item, as reported by ArrayList.Add. On an empty
        /// list the first Add returns 0.
        /// </summary>
        public int Add(TBoldOLWNode Item) {
            return fList.Add(Item);
        }
        
        [Browsable(false)]
        [IndexerName("Items")]
        public TBoldOLWNode this[int index] {
            get {
                return GetItem(index);
            }
            set {
                PutItem(index, value);
            }
        }
        
        [Browsable(false)]
        public int Count {
            get {
                return GetCount();
            }
        }

        /// <summary>
        /// Same pass-through helpers as on TBoldOLWNode, typed by NodeListClassRef.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }

        [TMethodAttribute(4)]
        public static string ClassName(NodeListClassRef Self) {
            return TObjectHelper.ClassName((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(NodeListClassRef Self, string Name) {
            return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasTypeAttribute(typeof(ClassHandle))]
        public static ClassHandle ClassParent(NodeListClassRef Self) {
            return TObjectHelper.ClassParent((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static Type ClassInfo(NodeListClassRef Self) {
            return TObjectHelper.ClassInfo((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(NodeListClassRef Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
        }

        [TMethodAttribute(4)]
        public static MemberInfo MethodAddress(NodeListClassRef Self, string AName) {
            return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
        }

        [TMethodAttribute(4)]
        public static string MethodName(NodeListClassRef Self, MemberInfo ACode) {
            return TObjectHelper.MethodName((ClassHandle)Self, ACode);
        }

        public object FieldAddress(string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
    /// <summary>
    /// An operation that also carries the binding for its loop variable. Its arguments still come
    /// from the inherited Args list.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWIteration : TBoldOLWOperation {
        
        private TBoldOLWVariableBinding fLoopVar;

        public TBoldOLWIteration(int Position, string OperationName, TBoldOLWVariableBinding LoopVar)
            : 
                base(Position, OperationName) {
            fLoopVar = LoopVar;
        }

        /// <summary>
        /// Visit order is VisitTBoldOLWNode, then VisitTBoldOLWOperation, then
        /// VisitTBoldOLWIteration. A visitor that handles operations therefore also sees every
        /// iteration.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWIteration(this);
        }
        
        [Browsable(false)]
        public TBoldOLWVariableBinding LoopVar {
            get {
                return fLoopVar;
            }
        }
    }
    
    /// <summary>
    /// A variable binding node that also serves as an OclCondition external variable, which lets it
    /// be stored in a condition's Env.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWVariableBinding : TBoldOLWNode, OclCondition.IExternalVariable {
        
        private string fVariableName;

        /// <summary>
        /// Exposed to the condition as the variable's ClassId through get_ClassId.
        /// </summary>
        private int fTopSortedIndex;

        /// <summary>
        /// Empty until ExternalVarvalue is set. get_Value returns whatever was last assigned,
        /// including null.
        /// </summary>
        private object fExternalVarValue;

        /// <summary>
        /// False unless a caller sets it. Nothing in this class reads it.
        /// </summary>
        private bool fIsLoopVar;

        public TBoldOLWVariableBinding(int Position, string VariableName, int TopSortedIndex)
            : 
                base(Position) {
            fVariableName = VariableName;
            fTopSortedIndex = TopSortedIndex;
        }

        /// <summary>
        /// Visit order is VisitTBoldOLWNode and then VisitTBoldOLWVariableBinding.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWVariableBinding(this);
        }
        
#region IExternalVariable Members

        /// <summary>
        /// The three interface methods pass through to the properties: Name to VariableName, Value
        /// to ExternalVarvalue, and ClassId to TopSortedIndex.
        /// </summary>
        public string get_Name() {
            return this.VariableName;
        }

        public object get_Value() {
            return this.ExternalVarvalue;
        }

        public int get_ClassId() {
            return this.TopSortedIndex;
        }

#endregion IExternalVariable Members
        
        [Browsable(false)]
        public string VariableName {
            get {
                return fVariableName;
            }
        }
        
        [Browsable(false)]
        public int TopSortedIndex {
            get {
                return fTopSortedIndex;
            }
        }
        
        [Browsable(false)]
        public object ExternalVarvalue {
            get {
                return fExternalVarValue;
            }
            set {
                fExternalVarValue = value;
            }
        }
        
        [Browsable(false)]
        public bool IsLoopVar {
            get {
                return fIsLoopVar;
            }
            set {
                fIsLoopVar = value;
            }
        }
    }
    
    /// <summary>
    /// A member access on another node, with a separate qualifier list, a flag for boolean results,
    /// and the member's index in its owner's structural features.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWMember : TBoldOLWNode {
        
        /// <summary>
        /// Copied once from IndexInAllStructuralFeatures. The feature object itself is not kept.
        /// </summary>
        private int fMemberIndex;

        private string fMemberName;

        private TBoldOLWNode fmemberOf;

        private TBoldOLWNodeList fQualifier;

        private bool fIsBoolean;

        public TBoldOLWMember(int Position, string memberName, IStructuralFeature UMLRtInfo, TBoldOLWNode MemberOf, bool IsBoolean)
            : 
                base(Position) {
            fMemberName = memberName;
            // UMLRtInfo is dereferenced here, so it must not be null.
            fMemberIndex = UMLRtInfo.IndexInAllStructuralFeatures;
            fmemberOf = MemberOf;
            // Starts empty. Qualifier nodes are appended through the Qualifier list.
            fQualifier = new TBoldOLWNodeList();
            fIsBoolean = IsBoolean;
        }

        /// <summary>
        /// Visit order is VisitTBoldOLWNode and then VisitTBoldOLWMember. MemberOf and the
        /// qualifiers are not visited from here.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWMember(this);
        }
        
        [Browsable(false)]
        public TBoldOLWNode MemberOf {
            get {
                return fmemberOf;
            }
        }
        
        [Browsable(false)]
        public string MemberName {
            get {
                return fMemberName;
            }
        }
        
        [Browsable(false)]
        public int MemberIndex {
            get {
                return fMemberIndex;
            }
        }
        
        [Browsable(false)]
        public TBoldOLWNodeList Qualifier {
            get {
                return fQualifier;
            }
        }
        
        [Browsable(false)]
        public bool IsBoolean {
            get {
                return fIsBoolean;
            }
        }
    }
    
    /// <summary>
    /// A common base for the literal nodes. It holds no value of its own, only Position.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWLiteral : TBoldOLWNode {

        /// <summary>
        /// Each literal subclass calls this first, so VisitTBoldOLWLiteral runs for every literal
        /// kind before the specific visit.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWLiteral(this);
        }

        public TBoldOLWLiteral(int Position)
            : 
                base(Position) {
        }
    }
    
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWStrLiteral : TBoldOLWLiteral {
        
        private string fStrValue;

        public TBoldOLWStrLiteral(int Position, string StrValue)
            : 
                base(Position) {
            fStrValue = StrValue;
        }

        /// <summary>
        /// This override calls the base visits first, so a visitor gets VisitTBoldOLWNode and
        /// VisitTBoldOLWLiteral before VisitTBoldOLWStrLiteral for a string literal.
        /// </summary>
        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWStrLiteral(this);
        }
        
        [Browsable(false)]
        public string StrValue {
            get {
                return fStrValue;
            }
        }
    }
    
    /// <summary>
    /// Derives from TBoldOLWMomentLiteral, which adds no visit of its own. A visitor therefore gets
    /// Node, Literal and then DateLiteral.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWDateLiteral : TBoldOLWMomentLiteral {
        
        private DateTime fDateTimeValue;

        /// <summary>
        /// The private accessors only read and write the field. DateValue is the public way in, and
        /// it can be changed after construction.
        /// </summary>
        private DateTime GetDateValue() {
            return fDateTimeValue;
        }

        private void SetDateValue(DateTime Value) {
            fDateTimeValue = Value;
        }

        public TBoldOLWDateLiteral(int Position, DateTime DateTimeValue)
            : 
                base(Position) {
            fDateTimeValue = DateTimeValue;
        }

        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWDateLiteral(this);
        }
        
        [Browsable(false)]
        public DateTime DateValue {
            get {
                return GetDateValue();
            }
            set {
                SetDateValue(value);
            }
        }
    }
    
    /// <summary>
    /// A shared base for the date and time literals. It adds no state and no AcceptVisitor
    /// override, so it brings no extra visit step.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWMomentLiteral : TBoldOLWLiteral {

        public TBoldOLWMomentLiteral(int Position)
            : 
                base(Position) {
        }
    }
    
    /// <summary>
    /// Stores a TimeSpan, not a DateTime. Its visit order is Node, Literal and then TimeLiteral.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWTimeLiteral : TBoldOLWMomentLiteral {
        
        private TimeSpan fTimeSpanValue;

        private TimeSpan GetTimeValue() {
            return fTimeSpanValue;
        }

        /// <summary>
        /// TimeValue's setter goes through here, so the value can be replaced after construction.
        /// </summary>
        private void SetTimeValue(TimeSpan Value) {
            fTimeSpanValue = Value;
        }

        public TBoldOLWTimeLiteral(int Position, TimeSpan TimeSpanValue)
            : 
                base(Position) {
            fTimeSpanValue = TimeSpanValue;
        }

        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            V.VisitTBoldOLWTimeLiteral(this);
        }
        
        [Browsable(false)]
        public TimeSpan TimeValue {
            get {
                return GetTimeValue();
            }
            set {
                SetTimeValue(value);
            }
        }
    }
    
    /// <summary>
    /// Stores the literal as a double, fixed at construction because FloatValue has only a getter.
    /// </summary>
    [Serializable()]
    [TUnitName("Eco.Internal.BoldOclLightWeightNodes")]
    public class TBoldOLWFloatLiteral : TBoldOLWLiteral {
        
        private double fFloatValue;

        public TBoldOLWFloatLiteral(int Position, double FloatValue)
            : 
                base(Position) {
            fFloatValue = FloatValue;
        }

        public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
            base.AcceptVisitor(V);
            // Runs after VisitTBoldOLWNode and VisitTBoldOLWLiteral, which base.AcceptVisitor has
            // already dispatched.
            V.VisitTBoldOLWFloatLiteral(this);
        }
        
        [Browsable(false)]
        public double FloatValue {
            get {
                return fFloatValue;
            }
        }
    }
}
