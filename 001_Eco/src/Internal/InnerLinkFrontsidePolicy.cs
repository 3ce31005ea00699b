/*
 * A single-valued link end that reports itself read-only yet accepts an assignment. It stores the
 * given object's locator in the cache and ends the modification only when the value actually
 * changes.
 */
using System;
using Eco.Cache;
using Eco.UmlRt;

namespace Eco.Internal {
 public class InnerLinkFrontsidePolicy : SingleLinkFrontsidePolicy {
  public override bool GetIsReadOnly(Eco.Cache.Locator locator) {
   bool Result;
   Result = true;
   return Result;
  }




  public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
   Locator lInnerLocator;
   ICache cache;
   lInnerLocator = FrontsideUtils.GetLocatorFromFrontendObject(value);
   FrontsideUtils.EnsureSameEcoSpace(locator, lInnerLocator);
   cache = GetCache();
   EnsureContentsCurrent(locator);
   // Comparing first avoids calling EndModify when the same object is assigned again.
   if (! Object.Equals(lInnerLocator, cache.GetCurrentValue(locator, Feature)) ) {
    cache.SetCurrentValue(locator, Feature, lInnerLocator);
    EndModify(locator);
   }
  }



  public InnerLinkFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
