/*
 * Completes a save in the object cache once the persistence layer has answered. HandleUpdateResult
 * either reports an optimistic locking conflict to the change handler and throws, or it applies
 * new timestamps and id translations. On success it then marks dirty objects and members as up to
 * date and destroys objects that were deleted. Cache and change handler come from the constructor
 * and are used by every step. The order matters: timestamps are looked up by old ids, so they are
 * read before the translation list replaces those ids.
 */
using Borland.Delphi;
using Eco.Cache;
using Eco.DataRepresentation;
using Eco.Internal.Units;
using Eco.Persistence;
using Eco.Services;
using Eco.UmlRt;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Eco.Internal
{
    [TUnitName("Eco.Internal.UpdateHandler")]
    public partial class TBoldUpdateResultHandler
    {
        /// <summary>
        /// Set only by the constructor; all code reads it through the Cache property.
        /// </summary>
        private ICache fCache;
        private Framework.IChangeHandler fChangeHandler;
        private ICache Cache { get { ICache cache = fCache; return cache; } }
        private Framework.IChangeHandler ChangeHandler { get { Framework.IChangeHandler changeHandler = fChangeHandler; return changeHandler; } }

        /// <summary>
        /// For each persistent dirty member, members stored in the object first copy their current
        /// value to the fetched value, so fetched matches what was written, and then every such
        /// member is marked up to date. Members not stored in the object only change state.
        /// </summary>
        private void EndUpdateMembers(Locator l, bool isNew)
        {
            IStructuralFeature it;
            IClass cl = Cache.GetUmlClass(l);
            foreach (IStructuralFeature feature in cl.AllStructuralFeatures)
            {
                it = feature;
                if (it.Persistent)
                    if ((Cache.GetMemberPersistenceState(l, it) == PersistenceState.psDirty))
                    {
                        if (it.IsStoredInObject)
                            Cache.SetFetchedValue(l, it, Cache.GetCurrentValue(l, it));
                        Cache.SetMemberPersistenceState(l, it, PersistenceState.psUptodate);
                    }

                // This check sits outside the Persistent test. For a new object, every
                // hardlink-save member therefore ends up transient, whatever its previous state.
                if ((isNew && ((it.SaveAction == SaveAction.saHardlink))))
                    Cache.SetMemberPersistenceState(l, it, PersistenceState.psTransient);
            }
        }

        private void EndUpdateForAll(System.Collections.ICollection LocatorList, ArrayList LocatorsToDestroy)
        {
            Locator L;
            bool Created;
            foreach (Locator locator in LocatorList)
            {
                L = locator;
                Created = false;
                // Created is true only for an object that was dirty and whose cache existence
                // state is still esNonExistent; clean objects always pass false.
                if ((Cache.GetPersistenceState(L) == PersistenceState.psDirty))
                {
                    Created = Cache.GetExistenceState(L) == Eco.Cache.ExistenceState.esNonExistent;
                    Cache.SetPersistenceState(L, PersistenceState.psUptodate);
                }

                EndUpdateMembers(L, Created);
                // Deleted objects are only collected here. The caller destroys them afterwards, so
                // the cache is not changed while this loop walks the list.
                if ((Cache.GetExistenceState(L) == Eco.Cache.ExistenceState.esDeleted))
                    LocatorsToDestroy.Add(L);
            }
        }

        /// <summary>
        /// Always ends by throwing OptimisticLockException. If UpdResult is not an
        /// OptimisticLockingResult, nothing is reported before the throw. Objects deleted in the
        /// store are reported as deleted. For all others, every persistent member that is not
        /// transient is reported as changed.
        /// </summary>
        private void HandleOptimisticFailiure(UpdateResult UpdResult)
        {
            var Conflict = UpdResult as OptimisticLockingResult;
            if ((Conflict != null))
                foreach (ObjectContents contents in Conflict.Conflicts)
                {
                    var D = contents;
                    Locator L = Cache.GetEnsuredLocatorById(D.ObjectId);
                    // This is the data representation ExistenceState, not the cache enum used in
                    // EndUpdateForAll.
                    if ((D.ExistenceState == DataRepresentation.ExistenceState.esDeleted))
                        ChangeHandler.AddObjectDeleted(L);
                    else
                    {
                        IClass cl = Cache.GetUmlClass(L);
                        foreach (IStructuralFeature feature in cl.AllStructuralFeatures)
                        {
                            var A = feature;
                            if ((A.Persistent && (Cache.GetMemberPersistenceState(L, A) != PersistenceState.psTransient)))
                                ChangeHandler.AddMemberChanged(L, A);
                        }
                    }
                }



            throw new OptimisticLockException(BORepresentationConst.sOptimisticLockingConflict);
        }



        /// <summary>
        /// Works on a shallow copy of the locator array. A null UpdResult counts as success; a
        /// failed one goes to HandleOptimisticFailiure, which throws, so no cache state below is
        /// touched.
        /// </summary>
        public void HandleUpdateResult(Locator[] LocatorsToUpdate, IdTranslationList aTranslationList, UpdateResult UpdResult)
        {
            int I;
            Locator L;
            Int64 TS;
            if (LocatorsToUpdate != null)
                LocatorsToUpdate = (Locator[])LocatorsToUpdate.Clone();
            if (((UpdResult != null) && UpdResult.Failed))
                HandleOptimisticFailiure(UpdResult);
            else
            {
                // A null array counts as zero entries here. EndUpdateForAll below treats it the
                // same way.
                for (I = 0; I < ((!(LocatorsToUpdate != null)) ? 0 : LocatorsToUpdate.Length); I++)
                {
                    L = LocatorsToUpdate[I];
                    ObjectId oldId = Cache.GetIdByLocator(L);
                    // The lookup uses the pre-translation id, which is why it runs before
                    // ApplyTranslationList. A return of -1 means no new timestamp, so the old one
                    // is kept. Under default unchecked arithmetic, the int cast keeps only the low
                    // 32 bits.
                    TS = aTranslationList.TranslateTimestamp(oldId);
                    if ((TS != -1))
                        Cache.SetTimestamp(L, (int)TS);
                }

                // After this call, locators resolve to their translated ids, such as permanent ids
                // for newly created objects.
                Cache.ApplyTranslationList(aTranslationList);
                ArrayList LocatorsToDestroy = new ArrayList();
                // try/finally ensures that objects already collected as deleted are destroyed even
                // if EndUpdateForAll throws part way through the list.
                try
                {
                    EndUpdateForAll(LocatorsToUpdate ?? new Locator[0], LocatorsToDestroy);
                }
                finally
                {
                    foreach (Locator locator in LocatorsToDestroy)
                    {
                        L = locator;
                        Cache.DestroyObject(L);
                    }
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Both references are stored as given and shared by all later HandleUpdateResult calls on
        /// this instance.
        /// </summary>
        public TBoldUpdateResultHandler(ICache Cache, Framework.IChangeHandler ChangeHandler)
        {
            fCache = Cache;
            fChangeHandler = ChangeHandler;
        }

        #endregion
        #region Base class support (TObject)
        /// <summary>
        /// Free and the members below forward to TObjectHelper, passing this instance or the class
        /// reference cast to ClassHandle.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassHandle))]
        public ClassHandle ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethodAttribute(4)]
        public static string ClassName(TBoldUpdateResultHandlerClassRef Self)
        {
            return TObjectHelper.ClassName((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(TBoldUpdateResultHandlerClassRef Self, [In()] string Name)
        {
            return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(TBoldUpdateResultHandlerClassRef Self)
        {
            return TObjectHelper.ClassParent((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static System.Type ClassInfo(TBoldUpdateResultHandlerClassRef Self)
        {
            return TObjectHelper.ClassInfo((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(TBoldUpdateResultHandlerClassRef Self, ClassHandle AClass)
        {
            return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
        }

        [TMethodAttribute(4)]
        public static System.Reflection.MemberInfo MethodAddress(TBoldUpdateResultHandlerClassRef Self, [In()] string AName)
        {
            return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
        }

        [TMethodAttribute(4)]
        public static string MethodName(TBoldUpdateResultHandlerClassRef Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((ClassHandle)Self, ACode);
        }

        public object FieldAddress([In()] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion

    }
}
