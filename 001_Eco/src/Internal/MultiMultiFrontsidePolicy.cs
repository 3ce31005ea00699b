/*
 * Adds nothing to IndirectMultiFrontsidePolicy; it only passes the end and owner to the base
 * constructor.
 */
using Eco.Cache;
using Eco.UmlRt;

namespace Eco.Internal {
 public class MultiMultiFrontsidePolicy : IndirectMultiFrontsidePolicy {

  public MultiMultiFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
  }


 }
}
