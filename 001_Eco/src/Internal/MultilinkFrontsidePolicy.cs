/*
 * Base for association ends that hold many objects. The cache stores the end's value as an IList
 * of locators. The read methods here bring the owner's contents up to date, then look up, count or
 * resolve those locators, while the writes are left abstract for subclasses. Reading the member
 * returns a FrontsideMultilinkAdapter typed to the referred class's object type, and that adapter
 * calls back into these methods for every list operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eco;
using Eco.Cache;
using Eco.UmlRt;
using Eco.Services;

namespace Eco.Internal {
 public abstract class MultilinkFrontsidePolicy : LinkFrontsidePolicy {
  /// <summary>
  /// Caches the constructed adapter type; it stays null until the first GetAdapterType call.
  /// </summary>
  internal Type fAdapterType;
  public abstract int Add(Eco.Cache.Locator locator, object value);
  public abstract void Clear(Eco.Cache.Locator locator);
  public abstract void Insert(Eco.Cache.Locator locator, int index, object value);
  public abstract void Remove(Eco.Cache.Locator locator, object value);
  public abstract void RemoveAt(Eco.Cache.Locator locator, int index);
  public abstract void SetItem(Eco.Cache.Locator locator, int index, object value);
  internal System.Type GetAdapterType() {
   System.Type Result;
   Type objectType;
   Object prototype;
   // Builds FrontsideMultilinkAdapter<X> once, where X is the referred class's object type, or
   // Object when that type is null.
   if (fAdapterType == null) {
    objectType = ((IClassifier) AssociationEnd.Class_).ObjectType;
    if (objectType == null) {
     objectType = typeof (Object);
    }
    // A throwaway instance supplies the generic type definition; its null arguments are only
    // stored.
    prototype = new FrontsideMultilinkAdapter<object>(null, null);
    fAdapterType = prototype.GetType().GetGenericTypeDefinition().MakeGenericType(objectType);
   }
   Result = fAdapterType;
   return Result;
  }


  /// <summary>
  /// Stores each locator's list position as its order number on singleEndPolicy's feature. It
  /// writes and calls EndModify only where the stored number differs. For A, B, C stored as 0, 2,
  /// 1, B becomes 1, C becomes 2 and A is untouched. An unordered end keeps no order numbers.
  /// </summary>
  protected internal void Reorder(IList Locators, MemberFrontsidePolicy singleEndPolicy) {
   int i;
   ICache cache;
   Int32 bound;
   Locator itemLocator;
   cache = GetCache();
   if (AssociationEnd.Ordering != OrderingKind.ordUnordered) {
    bound = Locators.Count - 1;
    i = 0;
    // bound is raised to one past the last index and serves as the loop's exit value; an empty
    // list skips the loop.
    if (bound >= i) {
     bound++;
     do {
      itemLocator = ((Locator) Locators[i]);
      if (cache.GetCurrentOrderNo(itemLocator, singleEndPolicy.Feature) != i) {
       cache.SetCurrentOrderNo(itemLocator, singleEndPolicy.Feature, i);
       singleEndPolicy.EndModify(itemLocator);
      }
       i++;
     } while (i != bound);
    }
   }
  }




  /// <summary>
  /// The lookup compares the value's locator with the cached list of locators, not the objects
  /// themselves.
  /// </summary>
  public bool Contains(Locator locator, object value) {
   bool Result;
   ICache cache;
   IList locators;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   locators = (cache.GetCurrentValue(locator, Feature) as IList);
   Result = locators.Contains( FrontsideUtils.GetLocatorFromFrontendObject(value) );
   return Result;
  }




  public int IndexOf(Locator locator, object value) {
   int Result;
   ICache cache;
   IList locators;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   locators = (cache.GetCurrentValue(locator, Feature) as IList);
   Result = locators.IndexOf( FrontsideUtils.GetLocatorFromFrontendObject(value) );
   return Result;
  }




  /// <summary>
  /// The stored locator is resolved to its object through get_EnsuredLoopBack, and the cast
  /// requires each entry to be a DefaultFrontsideLocator.
  /// </summary>
  public object GetItem(Locator locator, int index) {
   object Result;
   DefaultFrontsideLocator itemLocator;
   ICache cache;
   IList locators;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   locators = (cache.GetCurrentValue(locator, Feature) as IList);
   itemLocator = ((DefaultFrontsideLocator) locators[index]);
   Result = itemLocator.get_EnsuredLoopBack();
   return Result;
  }




  public int GetCount(Locator locator) {
   int Result;
   ICache cache;
   IList locators;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   locators = (cache.GetCurrentValue(locator, Feature) as IList);
   Result = locators.Count;
   return Result;
  }




  /// <summary>
  /// Creates a new adapter on every call by reflection, passing the locator and this policy to its
  /// constructor, so the adapter holds no snapshot of the list.
  /// </summary>
  public override object RetrieveMemberValue(Locator locator) {
   System.Type adapterType;
   object[] args;
   object Result;
   adapterType = GetAdapterType();
   args = new object[2];
   args[0] = locator;
   args[1] = this;
   Result = Activator.CreateInstance(adapterType, args);
   return Result;
  }



  /// <summary>
  /// Builds the same adapter as RetrieveMemberValue; the subscription service is not used here.
  /// </summary>
  public override object RetrieveAutoSubscribedMemberValue(Locator locator, IAutoSubscriptionService AutoSubscriptionService) {
   System.Type adapterType;
   object[] args;
   object Result;
   adapterType = GetAdapterType();
   args = new object[2];
   args[0] = locator;
   args[1] = this;
   Result = Activator.CreateInstance(adapterType, args);
   return Result;
  }



  /// <summary>
  /// Replaces the whole list: null (as when an object is deleted) empties it, a collection
  /// becomes its new contents.
  /// </summary>
  public override void ApplyMemberValue(Locator locator, object value, bool CallerStateMachine) {
   // Clear and Add are the subclass's own writes, so a subclass whose writes throw also throws
   // here, even when the value is null.
   Clear(locator);
   if (value is IEnumerable items)
    foreach (object item in items)
     Add(locator, item);
  }

  public MultilinkFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
