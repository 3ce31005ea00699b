/*
 * A single-valued end that can be read through SingleLinkFrontsidePolicy but rejects every
 * assignment by throwing InvalidOperationException before anything is read or written.
 */
using System;

namespace Eco.Internal {
 public class ToInnerSingleFrontsidePolicy : SingleLinkFrontsidePolicy {
  public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sEndOfLinkObjectIsReadOnly"
));
  }



  public ToInnerSingleFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
