/*
 * Keeps a lookup table of cache locators that can be queried by object ID. Each locator is stored
 * as both key and value in one Hashtable that compares keys with a TBoldLocatorDictionaryComparer,
 * and ID lookups query that same table. Add, Remove and UpdateID keep the table current as
 * locators arrive, leave or change identity, while the indexer and GetLocators read it. The
 * members at the end pass this instance or the given handle on to TObjectHelper.
 */
using System;
using System.Collections;
using System.Reflection;
using Eco.DataRepresentation;
using Borland.Delphi;
using Eco.Internal;
using Eco.Internal.CoreGate;
using Eco.Support;
namespace Eco.Internal
{
  [TUnitName("Eco.Internal.BoldSystem")]
  public sealed partial class
   TBoldLocatorDictionary
    {
    /// <summary>
    /// Holds locators keyed by themselves; any ObjectId or locator used as a key is matched through
    /// the comparer set in the constructor.
    /// </summary>
    private Hashtable fHashtable;

    /// <summary>
    /// Passes an ObjectId rather than a locator as the key, so a hit depends on the comparer; a
    /// miss or a non-locator value yields null.
    /// </summary>
    IDefaultCacheLocatorInternal
     GetLocatorByID (ObjectId ObjectID)
      {
      return fHashtable[ObjectID] as IDefaultCacheLocatorInternal;
      }

    public TBoldLocatorDictionary ()
      {
      // The comparer replaces default key equality for every lookup, insert and removal on this
      // table.
      fHashtable =
       new Hashtable((IEqualityComparer)new TBoldLocatorDictionaryComparer());
      }

    public void
     Remove (IDefaultCacheLocatorInternal Locator)
      {
      fHashtable.Remove(Locator);
      }

    public void
     Add (IDefaultCacheLocatorInternal Locator)
      {
      // Indexer assignment rather than Hashtable.Add, so a locator whose key is already present
      // overwrites the entry instead of throwing.
      fHashtable[Locator] =
       Locator;
      }

    /// <summary>
    /// Returns the table's live value collection, not a snapshot.
    /// </summary>
    public ICollection GetLocators ()
      {
      ICollection result;
      result =
       fHashtable.Values;
      return result;
      }

    public bool
     ContainsInstance (IDefaultCacheLocatorInternal Locator)
      {
      bool result;
      // Checks identity, not key equality: a different locator instance stored under an equal key
      // gives false.
      result =
       EcoSupport.ReferenceEqualsFix(fHashtable[Locator], (object)Locator);
      return result;
      }

    public void
     UpdateID (IDefaultCacheLocatorInternal Locator, ObjectId NewObjectID,
      [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] 
      bool AllowInternal)
      {
      // Any storable ID is accepted; an internal ID is accepted only when AllowInternal is true.
      if (NewObjectID.IsStorable | AllowInternal)
        {
        // Removes by the old ID, so this must run before the ID is reassigned; the locator is then
        // stored again under its new identity.
        fHashtable.Remove(Locator.ObjectId);
        Locator.ObjectId =
         NewObjectID;
        fHashtable[Locator] =
         Locator;
        }
        else  {
            throw new System.Exception("Internal error in UpdateId: Tried to update ID to an internal ID");
            }
      }

    [System.Runtime.CompilerServices.IndexerName("LocatorByID")]
    [System.ComponentModel.Browsable(false)]
    public IDefaultCacheLocatorInternal this[ObjectId ObjectID] 
      {
      get
        {
        IDefaultCacheLocatorInternal result;
        result =
         GetLocatorByID(ObjectID);
        return result;
        }
      }

    /// <summary>
    /// Passes this instance on to TObjectHelper.Free.
    /// </summary>
    public void Free ()
      {
      TObjectHelper.Free(this);
      }

    [return: TAliasType(typeof(ClassHandle))]
    public ClassHandle ClassType ()
      {
      return TObjectHelper.ClassType(this);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static string ClassName (ObjectInstance Self)
      {
      return TObjectHelper.ClassName((ClassHandle)Self);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static bool ClassNameIs (ObjectInstance Self,
      [System.Runtime.InteropServices.In]
      string Name)
      {
      return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    [return: TAliasType(typeof(ClassHandle))]
    public static ClassHandle ClassParent (ObjectInstance Self)
      {
      return TObjectHelper.ClassParent((ClassHandle)Self);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static Type ClassInfo (ObjectInstance Self)
      {
      return TObjectHelper.ClassInfo((ClassHandle)Self);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static bool InheritsFrom (ObjectInstance Self,
      ClassHandle AClass)
      {
      return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static MemberInfo MethodAddress (ObjectInstance Self,
      [System.Runtime.InteropServices.In]
      string AName)
      {
      return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
      }

    [TMethod(EntryKind.STATIC_METHOD)]
    public static string MethodName (ObjectInstance Self, MemberInfo ACode)
      {
      return TObjectHelper.MethodName((ClassHandle)Self, ACode);
      }

    public Object FieldAddress (
      [System.Runtime.InteropServices.In]
      string AName)
      {
      return TObjectHelper.FieldAddress(this, AName);
      }

    public void Dispatch (ref object Message)
      {
      TObjectHelper.Dispatch(this, ref Message);
      }
    }
}
