using System;

namespace Eco.Internal {
 public abstract class SingleLinkFrontsidePolicy : LinkFrontsidePolicy {
  /// <summary>
  /// The cached value is a locator or null. Null means no linked object and is returned as null
  /// without being resolved.
  /// </summary>
  public override object RetrieveMemberValue(Eco.Cache.Locator locator) {
   object Result;
   Object vObject1;
   Object vObject2;
   Object Result1;
   vObject1 = GetCache();
   EnsureContentsCurrent(locator);
   vObject2 = (vObject1 as Eco.Cache.ICache).GetCurrentValue(locator, Feature);
   if (vObject2 != null) {
    Result1 = (vObject2 as DefaultFrontsideLocator).get_EnsuredLoopBack();
   }
   else {
    Result1 = null;
   }
   Result = Result1;
   return Result;
  }



  public SingleLinkFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
