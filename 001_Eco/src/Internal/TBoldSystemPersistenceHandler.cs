/*
 * Connects an object cache to a persistence mapper. It fetches object and member data by locator,
 * runs condition queries, writes changed objects back, and turns database change lists into marks
 * on a change handler. Fetch gathers object ids, gets a Datablock from the mapper and passes it to
 * the fetch handler. UpdateDatabaseWithList checks its locators, builds a Datablock of dirty
 * members, sends it with an optional optimistic-lock precondition, applies the result and raises
 * the updated event. Fetch, queries, updates and RetrieveChanges first call
 * EnsureFirstCurrentToSyncVersion, which seeds the change handler's sync version once per
 * activation. Cache and ChangeHandler must be set before activation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;

using Eco.Cache;
using Eco.DataRepresentation;
using Eco.Framework;
using Eco.Internal.CoreGate;
using Eco.Internal.Units;
using Eco.Persistence;
using Eco.UmlRt;

namespace Eco.Internal
{
  [TUnitName("Eco.Internal.BoldSystemPersistenceHandler")]
  public sealed class TBoldSystemPersistenceHandler : EcoSpacePartWithTypeSystem, IDefaultPersistenceHandlerImpl, IPersistenceHandler
  {
    #region Fields
    /// <summary>
    /// Source of all locator, id, class, value and persistence-state lookups; DoActivate refuses to
    /// run while it is unset.
    /// </summary>
    private Eco.Cache.ICache fCache;
    /// <summary>
    /// Timestamp returned by the mapper on the last update; -1 until an update succeeds, and reset
    /// to -1 on each activation.
    /// </summary>
    private int fTimeStampOfLatestUpdate;
    /// <summary>
    /// Cached answer of get_SupportsSync; fSupportsSyncInit makes it computed once, so replacing
    /// the mapper later does not refresh it.
    /// </summary>
    private bool fSupportsSync = false;
    private bool fSupportsSyncInit = false;
    private IPersistenceMapper fPMapper = null;
    private bool fUpdateWholeObjects = false;
    private IOptimisticLockHandler fOptimisticLockHandler = null;
    private IChangeHandler fChangeHandler = null;
    private LocatorArrayEventHandler fObjectsUpdated = null;
    /// <summary>
    /// Set once the change handler's ChangesCurrentTo has been seeded from the mapper; DoActivate
    /// clears it so seeding repeats after reactivation.
    /// </summary>
    private bool fFirstCurrentEnsured;
    private IFetchHandler fFetchHandler;
    #endregion

    #region Methods
    /// <summary>
    /// Returns the distinct objects reached through assocEnd from all given objects, loading them
    /// in a few batched fetches; returns an empty array when there is no mapper or no input
    /// objects.
    /// </summary>
    public Locator[] FetchLinksWithObjects(Locator[] objects, IAssociationEnd assocEnd)
    {
      Locator[] res = new Locator[0];
      if (get_IsPersistent() && !((objects == null ? 0 : objects.Length) == 0))
      {
        Hashtable locHash = new Hashtable();
        // Default-fetches the owners first, so the values of ends stored in the owner are loaded
        // before they are read below; an empty member list selects only owners with unloaded
        // default members.
        Fetch((Locator[])objects, new int[] { }, FetchStrategy.RawWithMultiplicityForJoin);
        if (assocEnd.IsDerived)
        {
          throw new InvalidOperationException(BORepresentationConst.sMemberIsDerived);
        }

        int position = assocEnd.IndexInAllStructuralFeatures;
        // Ends not stored in the owner are loaded as a member fetch in one batch, but only for
        // owners whose member is still transient; the Hashtable drops duplicate owners.
        if (!assocEnd.IsStoredInObject && assocEnd.Persistent && assocEnd.AssociationEndKind == AssociationEndKind.aekCode)
        {
          foreach (Locator locator in objects)
          {
            if (Cache.GetMemberPersistenceState(locator, assocEnd) == PersistenceState.psTransient)
              locHash[locator] = locator;
          }
          if (locHash.Count > 0)
          {
            res = new Locator[locHash.Count];
            locHash.Keys.CopyTo(res, 0);
            if (((ICollection)assocEnd.Type_.SubTypes).Count > 0)
              Fetch(res, new[] { position }, FetchStrategy.RawWithMultiplicityForJoin);
            else
              Fetch(res, new[] { position }, FetchStrategy.MultiObject);
          }
        }
        // Second pass: locHash collects every target, and preFetchList holds only the targets that
        // still need a default fetch.
        locHash = new Hashtable();
        Hashtable preFetchList = new Hashtable();
        foreach (Locator parentObject in objects)
        {
          // want to fetch all objects of this end for each object in the
          // list. If we don't do this we will generate lots of small little queries
          // instead wich is totally inefficient
          if (assocEnd.Multiplicity.Upper > 1)
          {
            // A multi-valued end holds an IList of locators; a single-valued end holds one locator
            // or null.
            var valueList = (IList)Cache.GetCurrentValue(parentObject, assocEnd);
            // n-1 associations may contain locators to objects in other
            // classes in the same subtype hierarchy. So, since we prefetch all objects
            // of their ocl-type, make sure we enter all that locators in the locHash
            // and prefetch them after this loop.
            for (int i = 0; i < valueList.Count; i++)
            {
              Locator locator = (Locator)valueList[i];
              if (ObjectNeedsDefaultFetch(locator))
              {
                preFetchList[locator] = locator;
              }
              locHash[locator] = locator;
            }
          }
          else
          {
            var locator = (Locator)Cache.GetCurrentValue(parentObject, assocEnd);
            if (locator != null)
            {
              if (ObjectNeedsDefaultFetch(locator))
              {
                preFetchList[locator] = locator;
              }
              locHash[locator] = locator;
            }
          }
        }

        // res is used here only as a scratch array for the batch prefetch; it is replaced by the
        // full target set just below.
        if (preFetchList.Count > 0)
        {
          res = new Locator[preFetchList.Count];
          preFetchList.Keys.CopyTo(res, 0);
          Fetch(res, new int[] { }, FetchStrategy.RawWithMultiplicityForJoin);
        }

        // Result order comes from the Hashtable keys, not from the input order, and each target
        // appears once however many owners share it.
        res = new Locator[locHash.Count];
        locHash.Keys.CopyTo(res, 0);
      }
      return res;
    }

    /// <summary>
    /// True when any persistent, non-delayed member of the object's class is still transient,
    /// meaning not yet loaded; for example, an unloaded non-delayed attribute gives true even if
    /// every delayed member is loaded.
    /// </summary>
    private bool ObjectNeedsDefaultFetch(Locator loc)
    {
      IStructuralFeature allMemberListAllMemberIndex;
      IClass theClass = Cache.GetUmlClass(loc);
      foreach (var item in theClass.AllStructuralFeatures)
      {
        allMemberListAllMemberIndex = item as IStructuralFeature;
        if ((!allMemberListAllMemberIndex.IsDelayedFetch) && (allMemberListAllMemberIndex.Persistent) && (Cache.GetMemberPersistenceState(loc, allMemberListAllMemberIndex) == PersistenceState.psTransient))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Gives -1 until UpdateDatabaseWithList has completed in the current activation.
    /// </summary>
    public int get_MaxSavedVersion()
    {
      int result = fTimeStampOfLatestUpdate;
      return result;
    }

    /// <summary>
    /// Needs a mapper to translate a version number to wall-clock time; throws
    /// InvalidOperationException without one.
    /// </summary>
    public DateTime TimeForVersion(int version)
    {
      DateTime TimeForVersion_Result = default(DateTime);
      if (PersistenceMapper != null)
        PersistenceMapper.TimeForVersion(version, out TimeForVersion_Result);
      else
        throw new InvalidOperationException(BORepresentationConst.sCantAccessVersionInfoWithoutAPersistenceMapper);
      return TimeForVersion_Result;
    }

    public int VersionAtTime(DateTime ClockTime)
    {
      int VersionAtTime_Result;
      if (PersistenceMapper != null)
        PersistenceMapper.VersionForTime(ClockTime, out VersionAtTime_Result);
      else
        throw new InvalidOperationException(BORepresentationConst.sCantAccessVersionInfoWithoutAPersistenceMapper);
      return VersionAtTime_Result;
    }

    /// <summary>
    /// Clones both arrays so the caller's arrays are not read while the fetch runs. With members
    /// given, every locator is sent. With none, only objects needing a default fetch are sent: 3
    /// locators, one fully loaded, send 2 ids. When no id is collected, the mapper is not called.
    /// </summary>
    public void Fetch(Locator[] locators, int[] members, FetchStrategy FetchStrategy)
    {
      if (members != null) members = (int[])members.Clone();
      if (locators != null) locators = (Locator[])locators.Clone();
      int LocatorsLoopCounter;
      Locator l;
      ObjectIdList ObjectIdList = new ObjectIdList();
      LocatorsLoopCounter = 0;
      while (LocatorsLoopCounter < (locators == null ? 0 : locators.Length))
      {
        l = locators[LocatorsLoopCounter];
        if ((members != null ? members.Length : 0) > 0 || ObjectNeedsDefaultFetch(l))
        {
          ObjectIdList.Add(Cache.GetIdByLocator(l));
        }
        LocatorsLoopCounter++;
      }

      if (ObjectIdList.Count != 0)
      {
        EnsureFirstCurrentToSyncVersion();
        Datablock db;
        // The mapper fills db with the fetched data, and the fetch handler writes it into the
        // cache.
        PersistenceMapper.Fetch(ObjectIdList, out db, members, FetchStrategy);
        FetchHandler.ApplyDataBlock(db);
      }
    }

    /// <summary>
    /// Asks the mapper for ids matching Condition, with paging through MaxAnswers and Offset. Each
    /// id becomes a locator, created if needed, and objects already deleted in the cache are
    /// dropped, so fewer than MaxAnswers items may come back.
    /// </summary>
    public ArrayList GetAllWithCondition(AbstractCondition Condition, int MaxAnswers, int Offset)
    {
      Locator BoldObject;
      ObjectId ObjectId;
      ArrayList ObjectList = new ArrayList();
      if (PersistenceMapper == null)
      {
        throw new InvalidOperationException(BORepresentationConst.sNoPersistenceControllerAvailable);
      }
      EnsureFirstCurrentToSyncVersion();
      ObjectIdList IDList;
      PersistenceMapper.FetchIDListWithCondition(Condition, out IDList, MaxAnswers, Offset);
      foreach (object item in IDList)
      {
        ObjectId = item as ObjectId;
        BoldObject = Cache.GetEnsuredLocatorById(ObjectId);
        if (Cache.GetExistenceState(BoldObject) != Eco.Cache.ExistenceState.esDeleted)
        {
          ObjectList.Add(BoldObject);
        }
      }
      return ObjectList;
    }

    /// <summary>
    /// Returns at once for a null or empty list. Otherwise every locator is checked first, so one
    /// null, transient or foreign entry aborts the whole batch before anything is sent.
    /// </summary>
    public void UpdateDatabaseWithList(params Locator[] LocatorsToUpdate)
    {
      if (LocatorsToUpdate != null) LocatorsToUpdate = (Locator[])LocatorsToUpdate.Clone();

      if ((LocatorsToUpdate != null ? LocatorsToUpdate.Length : 0) == 0)
      {
        return;
      }

      int LocatorsLoopCounter;
      Locator l;
      LocatorsLoopCounter = 0;
      while (LocatorsLoopCounter < (LocatorsToUpdate != null ? LocatorsToUpdate.Length : 0))
      {
        l = LocatorsToUpdate[LocatorsLoopCounter];
        if (l == null)
        {
          throw new InvalidOperationException(BORepresentationConst.sListContainsNullLocator);
        }
        if (!Cache.IsPersistent(l))
        {
          throw new InvalidOperationException(BORepresentationConst.sCantUpdateTransientObject);
        }
        if (!Cache.Contains(l))
        {
          throw new InvalidOperationException(BORepresentationConst.sForeignObjectsInUpdateDatabase);
        }
        LocatorsLoopCounter++;
      }

      // The sync version is seeded and the lock precondition is built from the cache before the
      // update block is sent.
      EnsureFirstCurrentToSyncVersion();
      OptimisticLockingPrecondition precondition = null;
      if (OptimisticLockHandler != null)
      {
        precondition = OptimisticLockHandler.CreatePrecondition((IEnumerable)LocatorsToUpdate);
      }
      // With UpdateWholeObjects true, every stored persistent member is written, not only dirty
      // ones.
      Datablock db = BuildBlockForUpdate(Cache, LocatorsToUpdate, UpdateWholeObjects);

      IdTranslationList idtList;
      int timeStamp;
      UpdateResult sqlOutputDataBlock;
      SyncVersion syncVersion;
      // The mapper returns id translations for new objects, the new timestamp, the sync version of
      // this write and any output data.
      PersistenceMapper.Update(db, precondition, out idtList, out timeStamp, out syncVersion, out sqlOutputDataBlock);
      fTimeStampOfLatestUpdate = timeStamp;
      // The version of this handler's own write is handed to the change handler, whose
      // IgnoreVersions set RetrieveChanges passes to GetChangesSince.
      if (get_SupportsSync() && syncVersion != null && !syncVersion.Equals(SyncVersion.None))
      {
        ChangeHandler.IgnoreVersion(syncVersion);
      }
      // Applies id translations and mapper output back to the cache for the updated locators.
      new TBoldUpdateResultHandler(Cache, ChangeHandler).HandleUpdateResult(LocatorsToUpdate, idtList, sqlOutputDataBlock);

      // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it between the
      // check and the call.
      LocatorArrayEventHandler handler = fObjectsUpdated;
      if (handler != null)
      {
        handler(this, new LocatorCollectionEventArgs(LocatorsToUpdate));
      }
    }

    public bool get_IsPersistent()
    {
      bool result = PersistenceMapper != null;
      return result;
    }

    /// <summary>
    /// Computed on first call from the mapper's SupportsSync; false when there is no mapper.
    /// </summary>
    public bool get_SupportsSync()
    {
      if (!fSupportsSyncInit)
      {
        fSupportsSync = PersistenceMapper != null && PersistenceMapper.SupportsSync;
        fSupportsSyncInit = true;
      }
      bool result = fSupportsSync;
      return result;
    }

    /// <summary>
    /// Pulls database changes since ChangeHandler.ChangesCurrentTo and marks them on the change
    /// handler. Changed or deleted objects that are not in the cache go to ignoredChanges. Throws
    /// NotSupportedException when sync is not supported.
    /// </summary>
    public void RetrieveChanges(out DBChangeCollection ignoredChanges)
    {
      ignoredChanges = new DBChangeCollection();
      if (!get_SupportsSync())
      {
        throw new NotSupportedException(BORepresentationConst.sSupportsSyncIsNotEnabled);
      }
      EnsureFirstCurrentToSyncVersion();
      DBChangeCollection changedSinceCurrent;
      SyncVersion currentVersionAtEvaluation;
      PersistenceMapper.GetChangesSince(ChangeHandler.ChangesCurrentTo, ChangeHandler.IgnoreVersions, out changedSinceCurrent, out currentVersionAtEvaluation);
      // When the mapper reports that everything changed, all are marked, and the individual
      // entries are still processed after that.
      if (changedSinceCurrent.All)
      {
        ChangeHandler.AddAllChanged();
      }
      foreach (object item in changedSinceCurrent)
      {
        DBChange change = (DBChange)item;
        Locator bLoc = Cache.GetLocatorById(change.ObjectId);
        switch (change.Kind)
        {
          case DBChange.ChangeKind.tck_ChangedObject:
            {
              if (bLoc != null)
              {
                IClass bc = Cache.GetUmlClass(bLoc);
                AddMemberChangesForObject(this, bLoc, bc);
              }
              else
              {
                ignoredChanges.Add(change);
              }
              break;
            }
          // For an updated object not in the cache nothing is recorded; a created one not in the
          // cache is reported to the change handler by id only.
          case DBChange.ChangeKind.tck_UpdatedObject:
          case DBChange.ChangeKind.tck_CreatedObject:
            {
              if (bLoc != null)
              {
                IClass bc = Cache.GetUmlClass(bLoc);
                // A member id of -1 marks the whole object; any other value indexes
                // AllStructuralFeatures. A null MemberIds marks nothing.
                foreach (int memberId in change.MemberIds ?? new int[0])
                {
                  if (memberId == -1)
                  {
                    AddMemberChangesForObject(this, bLoc, bc);
                  }
                  else
                  {
                    IStructuralFeature bsf = bc.AllStructuralFeatures[memberId];
                    // Only members that were loaded are marked; a transient member has no cached
                    // value to outdate.
                    if (Cache.GetMemberPersistenceState(bLoc, bsf) != PersistenceState.psTransient)
                    {
                      // Mark as outdated
                      ChangeHandler.AddMemberChanged(bLoc, bsf);
                    }
                  }
                }
              }
              else if (change.Kind == DBChange.ChangeKind.tck_CreatedObject)
              {
                ChangeHandler.AddObjectCreated(change.ObjectId);
              }
              break;
            }
          case DBChange.ChangeKind.tck_DeletedObject:
            {
              if (bLoc != null)
              {
                ChangeHandler.AddObjectDeleted(bLoc);
              }
              else
              {
                ignoredChanges.Add(change);
              }
              break;
            }
        }
      }
      // Advancing to the version seen at evaluation makes the next call return only later changes.
      ChangeHandler.ChangesCurrentTo = currentVersionAtEvaluation;
    }

    /// <summary>
    /// Marks every loaded, persistent member stored in the object as changed. Composition ends are
    /// left out.
    /// </summary>
    private static void AddMemberChangesForObject(TBoldSystemPersistenceHandler self, Locator locator, IClass umlClass)
    {
      foreach (object item in umlClass.AllStructuralFeatures)
      {
        IStructuralFeature bsf = item as IStructuralFeature;
        if (bsf.IsStoredInObject && bsf.Persistent)
        {
          if (!(bsf is IAssociationEnd) || ((IAssociationEnd)bsf).AssociationEndKind != AssociationEndKind.aekComposition)
          {
            if (self.Cache.GetMemberPersistenceState(locator, bsf) != PersistenceState.psTransient)
            {
              // Mark as outdated
              self.ChangeHandler.AddMemberChanged(locator, bsf);
            }
          }
        }
      }
    }

    /// <summary>
    /// Forwards to ObjectsUpdatedEvent.
    /// </summary>
    public void add_ObjectsUpdated(LocatorArrayEventHandler value)
    {
      ObjectsUpdatedEvent += value;
    }

    public void remove_ObjectsUpdated(LocatorArrayEventHandler value)
    {
      ObjectsUpdatedEvent -= value;
    }

    /// <summary>
    /// Builds one ObjectContents per locator with its cache timestamp. Existence state is set only
    /// for dirty objects (deleted or exists); other objects get esNotSpecified. Members are written
    /// when they are persistent, stored in the object, not saNever, and either dirty or
    /// UpdateWholeObjects is set.
    /// </summary>
    private static Datablock BuildBlockForUpdate(ICache Cache, ICollection LocatorList, bool UpdateWholeObjects)
    {
      Locator l;
      ObjectContents oh;
      Datablock Result = new Datablock();
      ObjectId cId;
      IStructuralFeatureCollection maList;
      IStructuralFeature member;
      Locator ml;
      ObjectId mId;
      foreach (object item in LocatorList)
      {
        l = item as Locator;
        cId = Cache.GetIdByLocator(l);
        oh = Result.GetEnsuredObjectContents(cId);
        oh.Timestamp = Cache.GetTimestamp(l);
        if (Cache.GetPersistenceState(l) == PersistenceState.psDirty)
        {
          if (Cache.GetExistenceState(l) == Eco.Cache.ExistenceState.esDeleted)
          {
            oh.ExistenceState = Eco.DataRepresentation.ExistenceState.esDeleted;
          }
          else
          {
            oh.ExistenceState = Eco.DataRepresentation.ExistenceState.esExists;
          }
        }
        else
        {
          oh.ExistenceState = Eco.DataRepresentation.ExistenceState.esNotSpecified;

        }
        maList = Cache.GetUmlClass(l).AllStructuralFeatures;
        for (int MemberIndex = 0, stop = maList.Count - 1; MemberIndex <= stop; MemberIndex++)
        {
          member = maList[MemberIndex];
          if (member.Persistent && (member.SaveAction != SaveAction.saNever) && member.IsStoredInObject && ((Cache.GetMemberPersistenceState(l, member) == PersistenceState.psDirty) | UpdateWholeObjects))
          {
            // saWhenCreated members are written only when the existence state is esExists; for a
            // non-dirty object, whose state is esNotSpecified, they are skipped.
            if ((member.SaveAction != SaveAction.saWhenCreated) || (oh.ExistenceState == Eco.DataRepresentation.ExistenceState.esExists))
            {
              if (member.FeatureType == FeatureType.ftAssociationEnd)
              {
                // A single association end is written as the target's id, or null when unset,
                // together with its order number.
                ml = (Locator)Cache.GetCurrentValue(l, member);
                if (ml != null)
                {
                  mId = Cache.GetIdByLocator(ml);
                }
                else
                {
                  mId = null;
                }
                oh.SetMember(MemberIndex, new SingleAssociationEnd(mId, Cache.GetCurrentOrderNo(l, member)));
              }
              else
              {
                oh.SetMember(MemberIndex, Cache.GetCurrentValue(l, member));
              }
            }
          }
        }
      }
      return Result;
    }

    /// <summary>
    /// ensures that no history objects are _evaluated_ as changed. Needed to create
    /// the inital time/sync state.
    /// </summary>
    private void EnsureFirstCurrentToSyncVersion()
    {
      // Runs once per activation and only with sync support; it sets the starting point so changes
      // older than the first database access are not reported.
      if (get_SupportsSync() && !fFirstCurrentEnsured)
      {
        ChangeHandler.ChangesCurrentTo = PersistenceMapper.CurrentSyncVersion;
        fFirstCurrentEnsured = true;
      }
    }

    /// <summary>
    /// Throws unless Cache and ChangeHandler are set, then clears the update timestamp and the
    /// sync-seeding flag; the cached SupportsSync value is kept.
    /// </summary>
    protected override void DoActivate()
    {
      EnsurePropertySet(Cache, "Cache");
      EnsurePropertySet(ChangeHandler, "ChangeHandler");
      fTimeStampOfLatestUpdate = -1;
      fFirstCurrentEnsured = false;
    }

    /// <summary>
    /// The latest-update timestamp starts at -1, the value meaning that no update has happened.
    /// </summary>
    public TBoldSystemPersistenceHandler(IEcoTypeSystem TypeSystem)
      : base(TypeSystem)
    {
      fTimeStampOfLatestUpdate = -1;
    }
    #endregion

    #region Properties
    public IPersistenceMapper PersistenceMapper
    {
      get
      {
        IPersistenceMapper result = fPMapper;
        return result;
      }
      set
      {
        fPMapper = value;
      }
    }

    public IOptimisticLockHandler OptimisticLockHandler
    {
      get
      {
        IOptimisticLockHandler result = fOptimisticLockHandler;
        return result;
      }
      set
      {
        fOptimisticLockHandler = value;
      }
    }

    /// <summary>
    /// When true, BuildBlockForUpdate includes every eligible member, not only dirty ones.
    /// </summary>
    public bool UpdateWholeObjects
    {
      get
      {
        bool result = fUpdateWholeObjects;
        return result;
      }
      set
      {
        fUpdateWholeObjects = value;
      }
    }

    public Eco.Cache.ICache Cache
    {
      get
      {
        Eco.Cache.ICache result = fCache;
        return result;
      }
      set
      {
        fCache = value;
      }
    }

    /// <summary>
    /// Receives outdated-member, created, deleted and ignored-version marks from updates and
    /// RetrieveChanges.
    /// </summary>
    public IChangeHandler ChangeHandler
    {
      get
      {
        IChangeHandler result = fChangeHandler;
        return result;
      }
      set
      {
        fChangeHandler = value;
      }
    }
    #endregion

    #region Events

    /// <summary>
    ///Gets called when objects have been updated in the database
    /// </summary>
    [Browsable(false)]
    public event LocatorArrayEventHandler ObjectsUpdatedEvent
    {
      // Synchronized accessors lock on the instance, so concurrent add and remove calls do not
      // lose handlers.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        fObjectsUpdated = Delegate.Combine(fObjectsUpdated, value) as LocatorArrayEventHandler;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        fObjectsUpdated = Delegate.Remove(fObjectsUpdated, value) as LocatorArrayEventHandler;
      }
    }


    #endregion

    /// <summary>
    /// Receives each Datablock returned by Fetch and applies it.
    /// </summary>
    public IFetchHandler FetchHandler
    {
      get
      {
        IFetchHandler result = fFetchHandler;
        return result;
      }
      set
      {
        fFetchHandler = value;
      }
    }

    /// <summary>
    /// Runs the static constructor of BoldSystemPersistenceHandler before this type is first used.
    /// </summary>
    static TBoldSystemPersistenceHandler()
    {
      RuntimeHelpers.RunClassConstructor(typeof(BoldSystemPersistenceHandler).TypeHandle);
    }
    /// <summary>
    /// Public Activate and Deactivate call the base class versions; activation runs DoActivate.
    /// </summary>
    public void Activate()
    {
      base.Activate();
    }
    public void Deactivate()
    {
      base.Deactivate();
    }

  }
}
