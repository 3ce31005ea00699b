/*
 * Reads a single-valued link end. After bringing the owner's contents up to date, it fetches the
 * cached locator and resolves it to its object, or returns null when the end is empty.
 */
using System;

namespace Eco.Internal {
 public abstract class SingleLinkFrontsidePolicy : LinkFrontsidePolicy {
  public override object RetrieveMemberValue(Eco.Cache.Locator locator) {
   object Result;
   Object cache;
   Object cachedValue;
   cache = GetCache();
   EnsureContentsCurrent(locator);
   cachedValue = (cache as Eco.Cache.ICache).GetCurrentValue(locator, Feature);
   if (cachedValue != null) {
    Result = (cachedValue as DefaultFrontsideLocator).get_EnsuredLoopBack();
   }
   else {
    Result = null;
   }
   return Result;
  }



  public SingleLinkFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
