/*
 * A many-valued end whose list can be read but never changed. Reading comes from
 * MultilinkFrontsidePolicy, and all six write operations throw InvalidOperationException. Because
 * the adapter forwards its writes here, Add, Insert, Remove, Clear and item assignment on the
 * returned list all throw. Assigning the whole member through ApplyMemberValue throws as well,
 * because it starts with Clear.
 */
using System;
using Eco;
using Eco.UmlRt;

namespace Eco.Internal {
 public class ToInnerMultiFrontsidePolicy : MultilinkFrontsidePolicy {

  /// <summary>
  /// The exception is raised before anything is read, so nothing changes.
  /// </summary>
  public override int Add(Eco.Cache.Locator locator, object value) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }




  public override void Clear(Eco.Cache.Locator locator) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }




  public override void Insert(Eco.Cache.Locator locator, int index, object value) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }




  public override void Remove(Eco.Cache.Locator locator, object value) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }




  /// <summary>
  /// Throws even for an index out of range, because the index is never checked.
  /// </summary>
  public override void RemoveAt(Eco.Cache.Locator locator, int index) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }




  /// <summary>
  /// Covers both indexer setters of the adapter.
  /// </summary>
  public override void SetItem(Eco.Cache.Locator locator, int index, object value) {
   throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly"
));
  }



  public ToInnerMultiFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }

 }
}
