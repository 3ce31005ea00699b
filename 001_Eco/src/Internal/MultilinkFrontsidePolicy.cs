using System;
using System.Collections;
using System.Collections.Generic;
using Eco;
using Eco.Cache;
using Eco.UmlRt;
using Eco.Services;

namespace Eco.Internal {
 /// <summary>
 /// Base for ends with many targets. The shared read operations work on the cached list of
 /// locators, and subclasses supply every mutation.
 /// </summary>
 public abstract class MultilinkFrontsidePolicy : LinkFrontsidePolicy {
  internal Type fAdapterType;
  public abstract int Add(Eco.Cache.Locator locator, object value);
  public abstract void Clear(Eco.Cache.Locator locator);
  public abstract void Insert(Eco.Cache.Locator locator, int index, object value);
  public abstract void Remove(Eco.Cache.Locator locator, object value);
  public abstract void RemoveAt(Eco.Cache.Locator locator, int index);
  public abstract void SetItem(Eco.Cache.Locator locator, int index, object value);
  /// <summary>
  /// Builds FrontsideMultilinkAdapter&lt;X&gt; once per policy and caches it. X is the ObjectType
  /// of AssociationEnd.Class_, or object when that is null. A throwaway instance with null
  /// arguments supplies the generic type definition.
  /// </summary>
  internal System.Type GetAdapterType() {
   System.Type Result;
   Type vType1;
   Object vObject1;
   Type Result1;
   if (fAdapterType == null) {
    vType1 = ((IClassifier) AssociationEnd.Class_).ObjectType;
    if (vType1 == null) {
     vType1 = typeof (Object);
    }
    vObject1 = new FrontsideMultilinkAdapter<object>(null, null);
    fAdapterType = vObject1.GetType().GetGenericTypeDefinition().MakeGenericType(vType1);
   }
   Result1 = fAdapterType;
   Result = Result1;
   return Result;
  }


  /// <summary>
  /// Stores each locator's list position as its order number on singleEndPolicy's feature. It
  /// writes and calls EndModify only where the stored number differs. For A, B, C stored as 0, 2,
  /// 1, B becomes 1, C becomes 2 and A is untouched. An unordered end keeps no order numbers.
  /// </summary>
  protected internal void Reorder(IList Locators, MemberFrontsidePolicy singleEndPolicy) {
   int i;
   Int32 vInt321;
   ICache vICache1;
   Int32 vInt322;
   Locator vLocator1;
   vICache1 = GetCache();
   if (AssociationEnd.Ordering != OrderingKind.ordUnordered) {
    vInt321 = 0;
    vInt322 = Locators.Count - 1;
    i = vInt321;
    // An empty list skips the loop. The bound is raised past the last index so the do-while stops
    // after processing it.
    if (vInt322 >= i) {
     vInt322++;
     do {
      vLocator1 = ((Locator) Locators[i]);
      if (vICache1.GetCurrentOrderNo(vLocator1, singleEndPolicy.Feature) != i) {
       vICache1.SetCurrentOrderNo(vLocator1, singleEndPolicy.Feature, i);
       singleEndPolicy.EndModify(vLocator1);
      }
       i++;
     } while (i != vInt322);
    }
   }
  }




  /// <summary>
  /// The cached list holds locators, so the frontend value is mapped to its locator before
  /// searching.
  /// </summary>
  public bool Contains(Locator locator, object value) {
   bool Result;
   ICache vICache1;
   IList vIList1;
   vICache1 = GetCache();
   EnsureContentsCurrent(locator);
   vIList1 = (vICache1.GetCurrentValue(locator, Feature) as IList);
   Result = vIList1.Contains( FrontsideUtils.GetLocatorFromFrontendObject(value) );
   return Result;
  }




  public int IndexOf(Locator locator, object value) {
   int Result;
   ICache vICache1;
   IList vIList1;
   vICache1 = GetCache();
   EnsureContentsCurrent(locator);
   vIList1 = (vICache1.GetCurrentValue(locator, Feature) as IList);
   Result = vIList1.IndexOf( FrontsideUtils.GetLocatorFromFrontendObject(value) );
   return Result;
  }




  /// <summary>
  /// Cached entries are DefaultFrontsideLocator, and EnsuredLoopBack turns one into the object that
  /// application code sees.
  /// </summary>
  public object GetItem(Locator locator, int index) {
   object Result;
   DefaultFrontsideLocator vDefaultFrontsideLocator1;
   ICache vICache1;
   IList vIList1;
   object Temp_2;
   vICache1 = GetCache();
   EnsureContentsCurrent(locator);
   vIList1 = (vICache1.GetCurrentValue(locator, Feature) as IList);
   vDefaultFrontsideLocator1 = ((DefaultFrontsideLocator) vIList1[index]);
   Temp_2 = vDefaultFrontsideLocator1.get_EnsuredLoopBack();
   Result = Temp_2;
   return Result;
  }




  public int GetCount(Locator locator) {
   int Result;
   ICache vICache1;
   IList vIList1;
   vICache1 = GetCache();
   EnsureContentsCurrent(locator);
   vIList1 = (vICache1.GetCurrentValue(locator, Feature) as IList);
   Result = vIList1.Count;
   return Result;
  }




  /// <summary>
  /// Each call returns a new adapter. It is a live view, not a snapshot.
  /// </summary>
  public override object RetrieveMemberValue(Locator locator) {
   System.Type vType1;
   object[] Temp_2;
   object Result1;
   vType1 = GetAdapterType();
   Temp_2 = new object[2];
   Temp_2[0] = locator;
   Temp_2[1] = this;
   Result1 = Activator.CreateInstance(vType1, Temp_2);
   return Result1;
  }



  /// <summary>
  /// Same as RetrieveMemberValue; the subscription service is not used.
  /// </summary>
  public override object RetrieveAutoSubscribedMemberValue(Locator locator, IAutoSubscriptionService AutoSubscriptionService) {
   System.Type vType1;
   object[] Temp_2;
   object Result1;
   vType1 = GetAdapterType();
   Temp_2 = new object[2];
   Temp_2[0] = locator;
   Temp_2[1] = this;
   Result1 = Activator.CreateInstance(vType1, Temp_2);
   return Result1;
  }



  /// <summary>
  /// Replaces the whole list: null (as when an object is deleted) empties it, a collection
  /// becomes its new contents.
  /// </summary>
  public override void ApplyMemberValue(Locator locator, object value, bool CallerStateMachine) {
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
