using System;

namespace Eco.Internal {
 public abstract class SingleLinkFrontsidePolicy : LinkFrontsidePolicy {
  /// <summary>
  /// The cached value is a locator or null. Null means no linked object and is returned as null
  /// without being resolved.
  /// </summary>
  public override object RetrieveMemberValue(Eco.Cache.Locator locator) {
   object Result;
   Object cache;
   Object cachedValue;
   Object Result1;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   cachedValue = (cache as Eco.Cache.ICache).GetCurrentValue(locator, Feature);
   if (cachedValue != null) {
    Result1 = (cachedValue as DefaultFrontsideLocator).get_EnsuredLoopBack();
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
