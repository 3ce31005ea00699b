/*
 * Turns a member's fetched value in the object cache (the value as last loaded or saved) into a
 * plain data form for the optimistic locking support. Attributes pass through unchanged. Single
 * association ends become an id plus an order number, or an indirect pair when an association
 * class sits between the ends. Multi ends become id lists, or paired lists in the indirect case,
 * and a transient multi end gives null. IdForLocator turns locators into ids, and the remaining
 * members forward to TObjectHelper.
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
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Eco.Internal
{
    [TUnitName("Eco.Internal.BoldOptimisticLockingSupport")]
    public partial class DataBlockConverter
    {

        /// <summary>
        /// Maps a locator to its object id through the cache; a null locator gives
        /// default(ObjectId) without asking the cache, so an unset single link still yields a
        /// value.
        /// </summary>
        private static ObjectId IdForLocator(ICache Cache, Locator L)
        {
            ObjectId __tempRecorder = default(ObjectId);
            if (((object)L != null))
                __tempRecorder = Cache.GetIdByLocator(L);
            else

                __tempRecorder = default(ObjectId);
            return __tempRecorder;
        }

        /// <summary>
        /// Reads fetched values only, never current ones, so the result reflects the stored state.
        /// UpdateHandler's EndUpdateMembers keeps fetched values in step by copying current values
        /// over after a save.
        /// </summary>
        public static object GetDatablockFetchedValue(ICache Cache, Locator Loc, IStructuralFeature Member)
        {
            object __tempRecorder = default(object);
            int I;
            // Attributes need no conversion: the fetched value is returned as the cache holds it.
            if ((Member.FeatureType == FeatureType.ftAttribute))
                __tempRecorder = Cache.GetFetchedValue(Loc, Member);
            else
            {
                // Every non-attribute feature is treated as an association end; a feature of any
                // other kind would make this cast throw InvalidCastException.
                IAssociationEnd AssociationEnd = (IAssociationEnd)(Member);
                if (AssociationEnd.Multiplicity.IsSingle)
                {
                    bool __localSet0;
                    // True selects the direct form: embedded and composite ends are always direct,
                    // and any other end is direct only when no association class end points here.
                    // For example, a plain reference end with AssociationClassEndPointingHere null
                    // gives true and becomes a SingleAssociationEnd.
                    if (((AssociationEnd.AssociationEndKind == AssociationEndKind.aekEmbedded)))
                        __localSet0 = true;
                    else if (((AssociationEnd.AssociationEndKind == AssociationEndKind.aekComposite)))
                        __localSet0 = true;
                    else if ((AssociationEnd.AssociationClassEndPointingHere != null))
                        __localSet0 = false;
                    else

                        __localSet0 = true;
                    if (__localSet0)
                    {
                        // The fetched value must be a Locator or null; null becomes the default
                        // id, and the fetched order number travels with it.
                        ObjectId IdForLocator = DataBlockConverter.IdForLocator(Cache, (Locator)Cache.GetFetchedValue(Loc, Member));
                        int OrderNo = Cache.GetFetchedOrderNo(Loc, Member);
                        __tempRecorder = new SingleAssociationEnd(IdForLocator, OrderNo);
                    }
                    else
                    {
                        // Indirect case: the id of the association class object comes from the end
                        // pointing to that class, and the id of the object at the far end comes
                        // from this member.
                        ObjectId IdOfClassEndLocator = DataBlockConverter.IdForLocator(Cache, (Locator)Cache.GetFetchedValue(Loc, AssociationEnd.EndPointingToAssociationClass));
                        ObjectId LinkedId = DataBlockConverter.IdForLocator(Cache, (Locator)Cache.GetFetchedValue(Loc, Member));
                        __tempRecorder = new IndirectSingleAssociationEnd(IdOfClassEndLocator, LinkedId);
                    }
                }
                else if ((Cache.GetMemberPersistenceState(Loc, Member) != PersistenceState.psTransient))
                {
                    bool __localSet1;
                    // Same choice as the single case, except embedded ends get no early direct
                    // result here; a non-composite end with an association class end pointing here
                    // takes the indirect form.
                    if (((AssociationEnd.AssociationEndKind == AssociationEndKind.aekComposite)))
                        __localSet1 = true;
                    else if ((AssociationEnd.AssociationClassEndPointingHere != null))
                        __localSet1 = false;
                    else

                        __localSet1 = true;
                    if (__localSet1)
                    {
                        System.Collections.IList Locators = (System.Collections.IList)Cache.GetFetchedValue(Loc, Member);
                        ObjectIdList IdList = new ObjectIdList();
                        for (I = 0; I <= (Locators.Count - 1); I++)
                        {
                            // Ids are added in list order, so the MultiAssociationEnd keeps the
                            // fetched ordering of the links.
                            IdList.Add(Cache.GetIdByLocator((Locator)Locators[I]));
                        }
                        __tempRecorder = new MultiAssociationEnd(IdList);
                    }
                    else
                    {
                        System.Collections.IList Classes = (System.Collections.IList)Cache.GetFetchedValue(Loc, AssociationEnd.EndPointingToAssociationClass);
                        System.Collections.IList Locators = (System.Collections.IList)Cache.GetFetchedValue(Loc, Member);
                        ObjectIdList ClassList = new ObjectIdList();
                        ObjectIdList LinkedList = new ObjectIdList();
                        for (I = 0; I <= (Classes.Count - 1); I++)
                        {
                            ClassList.Add(Cache.GetIdByLocator((Locator)Classes[I]));
                            LinkedList.Add(Cache.GetIdByLocator((Locator)Locators[I]));
                        }
                        __tempRecorder = new IndirectMultiAssociationEnd(ClassList, LinkedList);
                    }
                }
                else
                    __tempRecorder = default(object);
            }
            return __tempRecorder;
        }

        #region Base class support (TObject)
        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch forward to TObjectHelper with this instance.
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

        /// <summary>
        /// The static members below take a class reference as Self and cast it to ClassHandle
        /// before forwarding to TObjectHelper.
        /// </summary>
        [TMethodAttribute(4)]
        public static string ClassName(DataBlockConverterClassRef Self)
        {
            return TObjectHelper.ClassName((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(DataBlockConverterClassRef Self, [In()] string Name)
        {
            return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasType(typeof(ClassHandle))]
        public static ClassHandle ClassParent(DataBlockConverterClassRef Self)
        {
            return TObjectHelper.ClassParent((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static System.Type ClassInfo(DataBlockConverterClassRef Self)
        {
            return TObjectHelper.ClassInfo((ClassHandle)Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(DataBlockConverterClassRef Self, ClassHandle AClass)
        {
            return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
        }
        [TMethodAttribute(4)]
        public static System.Reflection.MemberInfo MethodAddress(DataBlockConverterClassRef Self, [In()] string AName)
        {
            return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
        }
        [TMethodAttribute(4)]
        public static string MethodName(DataBlockConverterClassRef Self, System.Reflection.MemberInfo ACode)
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
