/*
 * Keeps a detached copy of object data read from an Eco cache, grouped per object locator.
 * TBoldFreeStandingValueSpace maps each locator to a TBoldFreeStandingObjectContents and creates
 * entries on demand. Each contents records existence and persistence state, plus a sparse,
 * growable array of TBoldFreeStandingValue slots. The slots are indexed by the member's position
 * in the class's AllStructuralFeatures. A value holds the member's persistence state and either an
 * attribute's current value or, for a single link stored in the object, a DirectSingleLink with
 * target locator and order number. Contents are filled from the cache through
 * UpdateObjectContentsFrom, which refreshes only slots that already exist, or copied from another
 * contents with ApplyObjectContents.
 */
using System.ComponentModel;
using Borland.Delphi;

namespace Eco.Internal {
    [TUnitName("Eco.Internal.BoldFreeStandingValues")]
    public partial class DirectSingleLink {
        /// <summary>
        /// Position of the link in its ordered list; -1 when no position was read from the cache,
        /// as in the shared nil value and in AssignContent when the opposite end is unordered.
        /// </summary>
        private System.Int32 fOrderno;
        /// <summary>
        /// Locator of the linked object; null in the shared nil value built by
        /// TBoldFreeStandingValue's static constructor.
        /// </summary>
        private Eco.Cache.Locator fTarget;
        /// <summary>
        /// Stores both arguments as given, with no checks; an orderno of -1 marks a link that has
        /// no position.
        /// </summary>
        public DirectSingleLink(Eco.Cache.Locator target, System.Int32 orderno) : base() {
            fTarget = target;
            fOrderno = orderno;
        }
        [Browsable(false)]
        public Eco.Cache.Locator Target {
            get {
                Eco.Cache.Locator result = fTarget;
                return result;
            }
        }
        [Browsable(false)]
        public System.Int32 OrderNo {
            get {
                System.Int32 result = fOrderno;
                return result;
            }
            // OrderNo can be changed after construction, while Target has no setter and stays
            // fixed for the life of the link.
            [param: System.Runtime.InteropServices.In()]
            set {
                fOrderno = value;
            }
        }
        public void Free() {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// The static members here take the class-reference object as Self rather than an instance,
        /// and hand it to TObjectHelper unchanged.
        /// </summary>
        [TMethod(4u)]
        public static System.String ClassName(DirectSingleLink.DirectSingleLinkFactory Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(DirectSingleLink.DirectSingleLinkFactory Self, [System.Runtime.InteropServices.In()] System.String Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(DirectSingleLink.DirectSingleLinkFactory Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(4u)]
        public static System.Type ClassInfo(DirectSingleLink.DirectSingleLinkFactory Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(DirectSingleLink.DirectSingleLinkFactory Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(DirectSingleLink.DirectSingleLinkFactory Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(4u)]
        public static System.String MethodName(DirectSingleLink.DirectSingleLinkFactory Self, System.Reflection.MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public System.Object FieldAddress([System.Runtime.InteropServices.In()] System.String AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref System.Object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
    [TUnitName("Eco.Internal.BoldFreeStandingValues")]
    public partial class TBoldFreeStandingValueSpace {
        /// <summary>
        /// Keyed by Locator and holding TBoldFreeStandingObjectContents values; lookups rely on the
        /// Locator's Equals and GetHashCode, as Hashtable does for any key.
        /// </summary>
        private System.Collections.Hashtable fObjectContentsList;
        public TBoldFreeStandingValueSpace() : base() {
            fObjectContentsList = new System.Collections.Hashtable();
        }
        
        /// <summary>
        /// Returns null when the locator has no entry, because the Hashtable indexer yields null
        /// for a missing key; no entry is created.
        /// </summary>
        public TBoldFreeStandingObjectContents GetFSObjectContentsByObjectId(Eco.Cache.Locator ObjectId) {
            TBoldFreeStandingObjectContents result = fObjectContentsList[ObjectId] as TBoldFreeStandingObjectContents;
            return result;
        }
        
        /// <summary>
        /// The array length equals the entry count, and its order follows Hashtable enumeration,
        /// which is unspecified and may differ between calls after changes.
        /// </summary>
        public Eco.Cache.Locator[] AllLocators() {
            System.Int32 index = 0;
            Eco.Cache.Locator[] result = new Eco.Cache.Locator[fObjectContentsList.Count];
            foreach (System.Object key in fObjectContentsList.Keys) {
                // Keys are stored as Locator by GetEnsuredFSObjectContentsByObjectId, so each cast
                // here returns the key itself.
                result[index] = key as Eco.Cache.Locator;
                index += 1;
            }
            return result;
        }
        
        /// <summary>
        /// Pure lookup: true exactly when an entry exists, and unlike EnsureObjectContents it never
        /// adds one.
        /// </summary>
        public System.Boolean get_HasContentsForId(Eco.Cache.Locator ObjectId) {
            System.Boolean result = this.GetFSObjectContentsByObjectId(ObjectId) != null;
            return result;
        }
        
        /// <summary>
        /// Discards the result; calling it only reserves an empty contents entry for the locator if
        /// none exists yet.
        /// </summary>
        public void EnsureObjectContents(Eco.Cache.Locator ObjectId) {
            this.GetEnsuredFSObjectContentsByObjectId(ObjectId);
        }
        
        /// <summary>
        /// Get-or-create: a second call for the same locator returns the same instance. A new entry
        /// starts as Existing with no member slots.
        /// </summary>
        public TBoldFreeStandingObjectContents GetEnsuredFSObjectContentsByObjectId(Eco.Cache.Locator ObjectId) {
            TBoldFreeStandingObjectContents result = this.GetFSObjectContentsByObjectId(ObjectId);
            if (result == null) {
                result = new TBoldFreeStandingObjectContents(ObjectId);
                fObjectContentsList[ObjectId] = result;
            }
            return result;
        }
        
        /// <summary>
        /// True once any locator has been ensured; no method in this class removes entries, so it
        /// stays true afterward.
        /// </summary>
        public System.Boolean ContainsData() {
            System.Boolean result = fObjectContentsList.Count > 0;
            return result;
        }
        public void Free() {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        [TMethod(4u)]
        public static System.String ClassName(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self, [System.Runtime.InteropServices.In()] System.String Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(4u)]
        public static System.Type ClassInfo(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(4u)]
        public static System.String MethodName(TBoldFreeStandingValueSpace.TBoldFreeStandingValueSpaceFactory Self, System.Reflection.MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public System.Object FieldAddress([System.Runtime.InteropServices.In()] System.String AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref System.Object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    [TUnitName("Eco.Internal.BoldFreeStandingValues")]
    public partial class TBoldFreeStandingObjectContents {
        private Eco.Cache.ExistenceState fBoldExistenceState;
        private Eco.Cache.PersistenceState fBoldPersistenceState;
        /// <summary>
        /// Null until the first EnsureMember call; slots inside it may be null, meaning that member
        /// was never captured.
        /// </summary>
        private TBoldFreeStandingValue[] fMemberList;
        private Eco.Cache.Locator fObjectId;
        /// <summary>
        /// Reports the array length, not the number of filled slots. For example, after only
        /// EnsureMember(4), the count is 5 while slots 0 to 3 are still null.
        /// </summary>
        public System.Int32 get_BoldMemberCount() {
            System.Int32 result;
            TBoldFreeStandingValue[] members = fMemberList;
            result = members != null ? members.Length : 0;
            return result;
        }
        
        /// <summary>
        /// Existence starts as Existing, and persistence state keeps the enum's zero default until
        /// set or copied.
        /// </summary>
        public TBoldFreeStandingObjectContents(Eco.Cache.Locator Loc) : base() {
            fBoldExistenceState = Eco.Cache.ExistenceState.Existing;
            fObjectId = Loc;
        }
        
        /// <summary>
        /// Grows the array only when Index is at or beyond its length, and never shrinks it. For
        /// example, with length 2 and Index 5, Array.Resize gives length 6 with slots 2 to 5 null,
        /// then only slot 5 is filled. Resizing a null array creates a new one.
        /// </summary>
        public TBoldFreeStandingValue EnsureMember(System.Int32 Index) {
            TBoldFreeStandingValue result;
            if (Index >= this.MemberCount) {
                System.Array.Resize(ref fMemberList, Index + 1);
            }
            if (fMemberList[Index] == null) fMemberList[Index] = new TBoldFreeStandingValue();
            result = fMemberList[Index];
            return result;
        }
        
        /// <summary>
        /// Both states are always copied, and member values only when ApplyValues is true. Null
        /// source slots are skipped, so this object's values at those indices stay as they were.
        /// Copied slots share the source's Contents object by reference rather than cloning it.
        /// </summary>
        public void ApplyObjectContents(TBoldFreeStandingObjectContents ObjectContents, [System.Runtime.InteropServices.In()] System.Boolean ApplyValues) {
            this.BoldExistenceState = ObjectContents.BoldExistenceState;
            this.BoldPersistenceState = ObjectContents.BoldPersistenceState;
            if (ApplyValues) {
                System.Int32 count = ObjectContents.get_BoldMemberCount();
                TBoldFreeStandingValue value;
                for (System.Int32 index = 0; index < count; index++) {
                    value = ObjectContents[index];
                    if (value != null) {
                        this.EnsureMember(index).AssignContent(value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Refreshes the two states from the cache and leaves every member slot untouched.
        /// </summary>
        public void SetStates(Eco.Cache.ICache Cache, Eco.Cache.Locator locator) {
            this.BoldExistenceState = Cache.GetExistenceState(locator);
            this.BoldPersistenceState = Cache.GetPersistenceState(locator);
        }
        
        /// <summary>
        /// Refreshes only slots that already exist, so callers choose which members to capture by
        /// calling EnsureMember first. Each slot index is passed on as the feature index into
        /// AllStructuralFeatures, which means slots must be created with those same indices.
        /// </summary>
        public void UpdateObjectContentsFrom(Eco.Cache.ICache Cache, Eco.Cache.Locator Loc) {
            this.BoldExistenceState = Cache.GetExistenceState(Loc);
            this.BoldPersistenceState = Cache.GetPersistenceState(Loc);
            System.Int32 count = this.MemberCount;
            TBoldFreeStandingValue value;
            for (System.Int32 index = 0; index < count; index++) {
                value = this[index];
                if (value != null) {
                    value.AssignContent(Cache, Loc, index);
                }
            }
        }
        
        /// <summary>
        /// Read-only: out-of-range indices and unfilled slots both return null, and the array is
        /// never grown here.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ValueByIndex")]
        [Browsable(false)]
        public TBoldFreeStandingValue this[int I] {
            get {
                TBoldFreeStandingValue result;
                TBoldFreeStandingValue[] members = fMemberList;
                if (I < (members != null ? members.Length : 0)) {
                    result = fMemberList[I];
                }
                else
                result = null;
                return result;
            }
        }
        
        [Browsable(false)]
        public Eco.Cache.ExistenceState BoldExistenceState {
            get {
                Eco.Cache.ExistenceState result = fBoldExistenceState;
                return result;
            }
            set {
                fBoldExistenceState = value;
            }
        }
        
        [Browsable(false)]
        public Eco.Cache.PersistenceState BoldPersistenceState {
            get {
                Eco.Cache.PersistenceState result = fBoldPersistenceState;
                return result;
            }
            set {
                fBoldPersistenceState = value;
            }
        }
        
        [Browsable(false)]
        public System.Int32 MemberCount {
            get {
                System.Int32 result = this.get_BoldMemberCount();
                return result;
            }
        }
        public void Free() {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        [TMethod(4u)]
        public static System.String ClassName(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self, [System.Runtime.InteropServices.In()] System.String Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(4u)]
        public static System.Type ClassInfo(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(4u)]
        public static System.String MethodName(TBoldFreeStandingObjectContents.TBoldFreeStandingObjectContentsFactory Self, System.Reflection.MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public System.Object FieldAddress([System.Runtime.InteropServices.In()] System.String AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref System.Object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
    [TUnitName("Eco.Internal.BoldFreeStandingValues")]
    public partial class TBoldFreeStandingValue {
        /// <summary>
        /// Single shared instance returned by NilIdValue; changing its state or contents affects
        /// every holder of it.
        /// </summary>
        private static TBoldFreeStandingValue C_NilId;
        private Eco.Cache.PersistenceState fBoldPersistenceState;
        private System.Object fContents;
        /// <summary>
        /// Builds the shared nil value as a Current value whose Contents is a link with a null
        /// target and order number -1.
        /// </summary>
        static TBoldFreeStandingValue() {
            C_NilId = new TBoldFreeStandingValue();
            C_NilId.BoldPersistenceState = Eco.Cache.PersistenceState.Current;
            C_NilId.Contents = new DirectSingleLink(null, -1);
        }
        /// <summary>
        /// A new value starts as Invalid with null Contents until one of the AssignContent
        /// overloads fills it.
        /// </summary>
        public TBoldFreeStandingValue() : base() {
            BoldPersistenceState = Eco.Cache.PersistenceState.Invalid;
        }
        
        /// <summary>
        /// Returns the same shared instance on every call, not a copy.
        /// </summary>
        public static TBoldFreeStandingValue NilIdValue() {
            TBoldFreeStandingValue result = C_NilId;
            return result;
        }
        
        /// <summary>
        /// Copies the Contents reference, not the object behind it, so both values then refer to
        /// the same link or attribute object.
        /// </summary>
        public void AssignContent(TBoldFreeStandingValue Source) {
            fContents = Source.fContents;
            BoldPersistenceState = Source.BoldPersistenceState;
        }
        
        /// <summary>
        /// MemberIndex selects the feature from AllStructuralFeatures of the locator's UML class.
        /// Attributes take the cache's current value. Features that are not attributes are treated
        /// as association ends: when stored in the object, they become a DirectSingleLink.
        /// Otherwise Contents is left unchanged, but the persistence state is still refreshed.
        /// </summary>
        public void AssignContent(Eco.Cache.ICache Cache, Eco.Cache.Locator Loc, System.Int32 MemberIndex) {
            // The 0 here is always replaced by -1 or by the cache's order number before the link
            // is built.
            System.Int32 orderNo = 0;
            DirectSingleLink link;
            Eco.Cache.Locator target;
            Eco.UmlRt.IClass umlClass = Cache.GetUmlClass(Loc);
            Eco.UmlRt.IStructuralFeature feature = umlClass.AllStructuralFeatures[MemberIndex];
            if (feature.FeatureType == Eco.UmlRt.FeatureType.Attribute) {
                fContents = Cache.GetCurrentValue(Loc, feature);
            }
            else if (feature.IsStoredInObject) {
                // The current value must be a Locator or null, or the cast throws; a null value
                // gives a link with a null target.
                target = (Eco.Cache.Locator)Cache.GetCurrentValue(Loc, feature);
                orderNo = -1;
                // The cache is asked for an order number only when the opposite end is ordered;
                // otherwise the link keeps -1.
                if (((Eco.UmlRt.IAssociationEnd)feature).OppositeEnd.Ordering != Eco.UmlRt.OrderingKind.Unordered) {
                    orderNo = Cache.GetCurrentOrderNo(Loc, feature);
                }
                link = new DirectSingleLink(target, orderNo);
                fContents = link;
            }
            // Runs for every branch, including association ends not stored in the object, whose
            // Contents this call does not touch.
            BoldPersistenceState = Cache.GetMemberPersistenceState(Loc, feature);
        }
        
        [Browsable(false)]
        public Eco.Cache.PersistenceState BoldPersistenceState {
            get {
                Eco.Cache.PersistenceState result = fBoldPersistenceState;
                return result;
            }
            set {
                fBoldPersistenceState = value;
            }
        }
        
        [Browsable(false)]
        public System.Object Contents {
            get {
                System.Object result = fContents;
                return result;
            }
            set {
                fContents = value;
            }
        }
        public void Free() {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(ClassHandle))]
        public ClassHandle ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        [TMethod(4u)]
        public static System.String ClassName(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self, [System.Runtime.InteropServices.In()] System.String Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(4u)]
        public static System.Type ClassInfo(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self, ClassHandle AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(4u)]
        public static System.String MethodName(TBoldFreeStandingValue.TBoldFreeStandingValueFactory Self, System.Reflection.MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public System.Object FieldAddress([System.Runtime.InteropServices.In()] System.String AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref System.Object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
    
}
