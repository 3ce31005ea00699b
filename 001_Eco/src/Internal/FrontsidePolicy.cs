/*
 * Maps each structural feature of a modelled class to a member policy object that reads, writes,
 * fetches and marks that member of a cached object, and creates objects of the class. The
 * ClassFrontsidePolicy constructor walks AllStructuralFeatures once. For each feature it picks a
 * concrete MemberFrontsidePolicy subclass by derivation, association end kind, multiplicity,
 * association class and embedding, and stores it at the feature's index, where GetMemberPolicy
 * finds it. Member policies reach the cache through their owning class policy, which in turn asks
 * its DefaultFrontsidePolicy owner. Fetches go to that owner's persistence handler for a single
 * locator at a time.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Eco.UmlRt;
using Eco.Framework;
using Eco.Subscription;
using Eco.Cache;
using Eco.UmlRt.Impl;
using Eco.ObjectRepresentation;
using Eco.ObjectImplementation;
using Eco.Services;
using Eco.Exceptions;
using Eco.Support;

namespace Eco.Internal {
	/// <summary>
	/// Base for per-feature policies: subclasses supply ApplyMemberValue and RetrieveMemberValue,
	/// while the flags computed once in the constructor decide whether access goes through the
	/// object's loopback.
	/// </summary>
	public abstract class MemberFrontsidePolicy {

        private ClassFrontsidePolicy fOwner;
		private IStructuralFeature    fFeature;
		private int                fLoopbackIndex;
		private bool            fUseGetter = false;
		private bool            fUseSetter = false;
		private bool fTypeHandlesNull = false;

		public MemberFrontsidePolicy(IStructuralFeature feature, ClassFrontsidePolicy owner){
			fFeature       = feature;
			fOwner         = owner;
			fLoopbackIndex = feature.LoopbackIndex;
			// The getter path needs both user code and a loopback index, because
			// RetrieveMemberValueViaGetter indexes the loopback with fLoopbackIndex; the setter
			// path is also taken for reverse-derived features.
			fUseGetter     = feature.HasUserCode && fLoopbackIndex != -1;
			fUseSetter     = feature.HasUserCode || feature.IsReverseDerived;
      Type type = feature.Type_.ObjectType;
      // True for every association end, and for strings, arrays and types UmlRtSupport.IsNullable
      // accepts; other attribute types get false.
      fTypeHandlesNull = feature.FeatureType == FeatureType.Association
        || type == typeof(string)
        || UmlRtSupport.IsNullable(type)
        || type.IsArray;
		}

		public void ApplyMemberValueViaSetter(DefaultFrontsideLocator locator, object value) {
			// With a loopback index the value goes through the loopback's member setter; otherwise
			// only non-derived features are written directly, with CallerStateMachine false, so a
			// derived feature without a loopback index is left unchanged.
			if (fLoopbackIndex != -1)
				locator.get_EnsuredLoopBack().set_MemberByIndex(fLoopbackIndex, value);
			else if (!Feature.IsDerived)
				ApplyMemberValue(locator, value, false);
		}

		public abstract void ApplyMemberValue(Locator locator, object value, bool CallerStateMachine);

		/// <summary>
		/// Only subclasses that support auto-subscription override this; the base always throws.
		/// </summary>
		public virtual object RetrieveAutoSubscribedMemberValue(Locator locator, IAutoSubscriptionService AutoSubscriptionService) {
			throw new System.NotImplementedException("Not applicable to this member type");
		}
		public object RetrieveMemberValueViaGetter(DefaultFrontsideLocator locator) {
			// Intended for features whose UseGetter is true; with fLoopbackIndex of -1 the
			// loopback would be asked for member -1.
			object result = locator.get_EnsuredLoopBack().get_MemberByIndex(fLoopbackIndex);
			return result;
		}

		public abstract object RetrieveMemberValue(Locator locator);

		public void SubscribeToValue(DefaultFrontsideLocator locator, ISubscriber Subscriber) {
			locator.SubscribeToMember(Feature, Subscriber);
		}

    protected void ThrowException(string method) {
			// The message is formatted with the method name, the owning class name and the feature
			// name.
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Eco.Internal.Units.BORepresentationConst.sMemberFailureMessage, method, Feature.Owner.Name, Feature.Name));
		}

		/// <summary>
		/// Throws when the cache is inactive; a fetch happens only when the member is Hollow, so
		/// Current or Modified members are left untouched.
		/// </summary>
		public void EnsureContentsCurrent(Locator locator, FetchStrategy FetchStrategy){
			ICache cache = this.GetCache();
			if (!cache.IsActive)
				throw new InvalidOperationException(Eco.Internal.Units.BORepresentationConst.CacheNotActive);
			if (cache.GetMemberPersistenceState(locator, Feature) == PersistenceState.Hollow)
				this.MakeDbCurrent(locator, FetchStrategy);
		}

		public void EnsureContentsCurrent(Locator locator) {
			EnsureContentsCurrent(locator, EffectiveFetchStrategy);
		}
		/// <summary>
		/// Defaults to the fetch strategy of the DefaultFrontsidePolicy two owners up; virtual so a
		/// subclass can return its own.
		/// </summary>
		protected virtual FetchStrategy EffectiveFetchStrategy {
			get {
				var fs = Owner.Owner.FetchStrategy;
				return fs;
			}
		}

		/// <summary>
		/// Only storable ids can be fetched; an id that is not storable raises EcoException naming
		/// the class, the feature and "MakeDbCurrent".
		/// </summary>
		public void MakeDbCurrent(Locator loc, FetchStrategy FetchStrategy){
			if (GetCache().GetIdByLocator(loc).IsStorable) {
        IStructuralFeature feature;
        // For a ToInner end the fetch is keyed on its MainAssociationEnd instead of the end
        // itself.
        if (Feature is IAssociationEnd && ((IAssociationEnd)Feature).AssociationEndKind == AssociationEndKind.ToInner)
          feature = ((IAssociationEnd)Feature).MainAssociationEnd;
        else
          feature = Feature;
        Locator[] olist = new Locator[] { loc };
				int[] ilist;
				// A delayed-fetch feature passes its index in AllStructuralFeatures; any other
				// feature passes an empty member list, so only the object itself is named to
				// Fetch.
				if (feature.IsDelayedFetch) {
					ilist = new int[] { feature.IndexInAllStructuralFeatures };
				} else {
					ilist = new int[] { };
				}
        Owner.Owner.PersistenceHandler.Fetch(olist, ilist, FetchStrategy);
			}
			else {
				string message = string.Format(Eco.Internal.Units.BORepresentationConst.sObjectIDIsInternal, Owner.UmlClass.Name, Feature.Name, "MakeDbCurrent");
				throw new EcoException(message);
			}
		}

		/// <summary>
		/// Only members stored in the object and persistent are marked; Current or Hollow become
		/// Modified, and any other state is kept.
		/// </summary>
		public void EndModify(Locator locator){
			ICache cache = this.GetCache();
			if (Feature.IsStoredInObject && Feature.Persistent){
				PersistenceState pState = cache.GetMemberPersistenceState(locator, Feature);
				if ((pState == PersistenceState.Current) || (pState == PersistenceState.Hollow))
          cache.SetMemberPersistenceState(locator, Feature, PersistenceState.Modified);
			}
		}
		public ICache GetCache() {
			return Owner.GetCache();
		}

    /// <summary>
    /// Writable only when the id timestamp is Int32.MaxValue, the feature is not derived (or is
    /// reverse-derived), SaveAction is not AlwaysSave, and a CheckPersistence feature's object is
    /// not Current.
    /// </summary>
    public virtual bool GetIsReadOnly(Locator locator) {
      ICache cache = GetCache();
      bool result = !(cache.GetIdByLocator(locator).Timestamp == Int32.MaxValue &&
        (!Feature.IsDerived || Feature.IsReverseDerived) &&
        Feature.SaveAction != SaveAction.AlwaysSave &&
        (Feature.SaveAction != SaveAction.CheckPersistence || cache.GetPersistenceState(locator) != PersistenceState.Current));
      // Members of an object on the cache's DeleteStack are always reported as writable.
      result = result && !GetCache().DeleteStack.Contains(locator);
      return result;
    }

    [Browsable(false)]
    public ClassFrontsidePolicy Owner {
      get { return fOwner; }
    }

    [Browsable(false)]
    public IStructuralFeature Feature {
      get { return fFeature; }
    }

    [Browsable(false)]
    public bool UseGetter {
      get { return fUseGetter; }
    }

    [Browsable(false)]
    public bool UseSetter {
      get { return fUseSetter; }
    }

	[Browsable(false)]
    public bool TypeHandlesNull {
      get { return fTypeHandlesNull; }
    }
  }

  /// <summary>
  /// Holds one member policy per structural feature of a class and creates new or front-end objects
  /// of that class.
  /// </summary>
  public class ClassFrontsidePolicy {
    private MemberFrontsidePolicy[] fMembers;
    private DefaultFrontsidePolicy  fOwner;
    private IClass                  fClass;

    private ConstructorInfo         fFrontEndObjectConstructorInfo;
    private ConstructorInfo         fNewObjectConstructorInfo; 
    protected void   ThrowException(string method) {
      throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Eco.Internal.Units.BORepresentationConst.sClassFailureMessage, method, fClass.Name));
    }

		public ClassFrontsidePolicy(IClass class_, DefaultFrontsidePolicy owner) {
			fOwner = owner;
			fClass = class_;
			if (class_.ObjectType != null) {
				// Looks up public or non-public constructors taking IContent (wrap existing
				// content) and IEcoServiceProvider (create a new object); either stays null if the
				// type lacks it, as do both when ObjectType is null.
				fFrontEndObjectConstructorInfo = class_.ObjectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(IContent) }, null);
				fNewObjectConstructorInfo = class_.ObjectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(IEcoServiceProvider) }, null);
			}
			// One slot per feature in AllStructuralFeatures order; a feature that is neither an
			// association nor an attribute leaves its slot null.
			fMembers = new MemberFrontsidePolicy[class_.AllStructuralFeatures.Count];
			for (int i = 0; i < class_.AllStructuralFeatures.Count; i++) {
				IStructuralFeature feature = class_.AllStructuralFeatures[i];
				if (feature.FeatureType == FeatureType.Association) {
          IAssociationEnd assocEnd = (IAssociationEnd)feature;
					// An end counts as multi only when its upper bound exceeds 1, so an end with
					// upper bound 1 takes a single-link policy.
					bool isMulti = assocEnd.Multiplicity.Upper > 1;
          bool isMultiToOpp = assocEnd.OppositeEnd != null && assocEnd.OppositeEnd.Multiplicity.Upper > 1;
          bool hasAssocClass = assocEnd.AssociationClassEndPointingHere != null;
					bool isEmbedded = assocEnd.IsStoredInObject;
					// Checks run in order: derived, ToInner, Inner, then multiplicity of this end,
					// opposite multiplicity, association class and embedding. A plain end with
					// upper bound 1, opposite upper bound 1, no association class and stored in
					// the object gets DirectSingleSingleEmbeddedFrontsidePolicy.
					if (assocEnd.IsDerived){
						if (isMulti)
							fMembers[i] = new DerivedMultilinkFrontsidePolicy(assocEnd, this);
						else
							fMembers[i] = new DerivedMemberFrontsidePolicy(assocEnd, this);
					}
					else if (assocEnd.AssociationEndKind == AssociationEndKind.ToInner){
						if (isMulti)
							fMembers[i] = new ToInnerMultiFrontsidePolicy(assocEnd, this);
						else
							fMembers[i] = new ToInnerSingleFrontsidePolicy(assocEnd, this);
					}
					else if (assocEnd.AssociationEndKind == AssociationEndKind.Inner)
						fMembers[i] = new InnerLinkFrontsidePolicy(assocEnd, this);
					else if (isMulti) {
            // For multi ends a many-to-many association takes precedence over an association
            // class.
            if (isMultiToOpp)
							fMembers[i] = new MultiMultiFrontsidePolicy(assocEnd, this);
            else if (hasAssocClass)
							fMembers[i] = new IndirectMultiSingleFrontsidePolicy(assocEnd, this);
						else
							fMembers[i] = new DirectMultiFrontsidePolicy(assocEnd, this);
					}
					else{
						if (hasAssocClass)
							fMembers[i] = new IndirectSingleFrontsidePolicy(assocEnd, this);
						else {
              if (isMultiToOpp)
								fMembers[i] = new DirectSingleMultiFrontsidePolicy(assocEnd, this);
							else {
                if (isEmbedded)
									fMembers[i] = new DirectSingleSingleEmbeddedFrontsidePolicy(assocEnd, this);
                else
									fMembers[i] = new DirectSingleSingleNonembeddedFrontsidePolicy(assocEnd, this);
							}
						}
					}
				}
				else if (feature.FeatureType == FeatureType.Attribute){
					if (feature.IsDerived)
						fMembers[i] = new DerivedMemberFrontsidePolicy(feature, this);
					else
						fMembers[i] = new AttributeFrontsidePolicy(feature, this);
				}
			}
		}

    public MemberFrontsidePolicy GetMemberPolicy(int member) {
      MemberFrontsidePolicy result = fMembers[member];
      return result;
    }

    public MemberFrontsidePolicy GetMemberPolicyByLoopbackIndex(int loopbackIndex) {
      // The class translates the loopback index into the feature index used by fMembers.
      MemberFrontsidePolicy result = fMembers[UmlClass.GetStructuralFeatureIndexByLoopbackIndex(loopbackIndex)];
      return result;
    }

    public ICache GetCache() {
			ICache result = Owner.Cache;
      return result; 
    }

    /// <summary>
    /// Builds a link object of end1's owner class pointing at both locators; both ends are looked
    /// up in this class's member array, so they must belong to this class. The object is marked
    /// existing and Modified, each end goes through EndModify, and the loopback is then validated.
    /// </summary>
    public Locator CreateNewLinkObject(Locator locator1, IAssociationEnd end1, Locator locator2, IAssociationEnd end2) {
      Locator newObject;
      int index1 = end1.IndexInAllStructuralFeatures;
      int index2 = end2.IndexInAllStructuralFeatures;
      MemberFrontsidePolicy policy1 = GetMemberPolicy(index1);
      MemberFrontsidePolicy policy2 = GetMemberPolicy(index2);
      ICache cache = GetCache();
      newObject = cache.CreateNewObject((IClass)end1.Owner);
      cache.SetExistenceState(newObject, ExistenceState.ActuallyExists);
      cache.SetPersistenceState(newObject, PersistenceState.Modified);
      cache.SetCurrentValue(newObject, end1, locator1);
      cache.SetCurrentValue(newObject, end2, locator2);
      policy1.EndModify(newObject);
      policy2.EndModify(newObject);
			((IContent)newObject).LoopbackValid();
      return newObject;
    }

    /// <summary>
    /// Classes without an ObjectType are wrapped in ContentLoopBack; otherwise the IContent
    /// constructor is invoked, and an exception is thrown if there is none.
    /// </summary>
    public object CreateFrontendObject(IContent contents) {
      object result;
      if (UmlClass.ObjectType == null)
        result = new ContentLoopBack(contents);
      else if (fFrontEndObjectConstructorInfo != null)
				result = fFrontEndObjectConstructorInfo.Invoke(new object[] { contents });
      else
        throw new InvalidOperationException(Eco.Internal.Units.BORepresentationConst.sNoSuitableConstructorFound);
      return result;
    }

		public IObjectInstance CreateNewObject() {
      IObjectInstance result;
			// Without an ObjectType the object lives only in the cache: it is marked existing and
			// Modified, and the locator itself is returned as the instance.
			if (UmlClass.ObjectType == null) {
        Locator locator;
				ICache cache = GetCache();
				IClass class_ = fClass;
				locator = cache.CreateNewObject(class_);
				cache.SetExistenceState(locator, ExistenceState.ActuallyExists);
				cache.SetPersistenceState(locator, PersistenceState.Modified);
				((IContent)locator).LoopbackValid();
        result = (IObjectInstance) locator;
			} else {
				if (fNewObjectConstructorInfo == null)
					throw new InvalidOperationException(Eco.Internal.Units.BORepresentationConst.sNoSuitableConstructorFound);
        else {
          // The IEcoServiceProvider constructor builds the object, and its instance is reached
          // through the loopback.
          object loopBack = fNewObjectConstructorInfo.Invoke(new object[] { Owner.ServiceProvider });
          result = ((ILoopBack)loopBack).AsIObject().ObjectInstance;
          }
			}
      return result;
    }

    [Browsable(false)]
    public DefaultFrontsidePolicy Owner {
      get { return fOwner; }
    }

    [Browsable(false)]
    public IClass UmlClass {
      get { return fClass; }
    }

    private bool fPreDeleteIntitialized;
    private MethodInfo fPreDeleteMethod;
    /// <summary>
    /// The parameterless PreDelete method is looked up only once. The flag is set even when
    /// ObjectType is null or no method is found, so a null result is cached and never looked up
    /// again.
    /// </summary>
    public MethodInfo GetPreDeleteMethod() {
      if (! fPreDeleteIntitialized) {
        if (UmlClass.ObjectType != null)
          fPreDeleteMethod = EcoSupport.GetMethod(UmlClass.ObjectType, "PreDelete", new Type[0]);
        fPreDeleteIntitialized = true;
      }
      return fPreDeleteMethod;
    }

	}
}
