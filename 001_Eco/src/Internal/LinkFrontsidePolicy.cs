/*
 * Base for policies of association ends. It captures the end, the class the end refers to and the
 * opposite end once, in the constructor, and chooses the fetch strategy from the end's own
 * setting.
 */
using System.ComponentModel;
using Eco.UmlRt;
using Eco.Services;
using Eco.Cache;
using Eco.Framework;

namespace Eco.Internal {
 public abstract class LinkFrontsidePolicy : MemberFrontsidePolicy {
  private IAssociationEnd fAssocEnd;
  private IClass fReferredClass;
  private IAssociationEnd fOppositeEnd;
  protected MemberFrontsidePolicy GetOppositeEndPolicy() {
   MemberFrontsidePolicy Result;
   // Finds the opposite end's policy inside the referred class's policy, using the opposite end's
   // index among that class's structural features.
   Result = Owner.Owner.GetClassPolicy(fReferredClass).GetMemberPolicy(OppositeEnd.IndexInAllStructuralFeatures);
   return Result;
  }

  protected override FetchStrategy EffectiveFetchStrategy { get {
   FetchStrategy Result;
   LinkFetchStrategy lfs;
   lfs = AssociationEnd.LinkFetchStrategy;
   switch (lfs) {
    // An end set to follow its class uses the strategy from Owner.Owner. Any value not listed
    // falls back to eager.
    case LinkFetchStrategy.lfsAnyFromClass:
    Result = Owner.Owner.FetchStrategy;
    break;
    case LinkFetchStrategy.lfsEager:
    Result = FetchStrategy.fsEager;
    break;
    case LinkFetchStrategy.lfsLazy:
    Result = FetchStrategy.fsLazy;
    break;
    default:
    Result = FetchStrategy.fsEager;
    break;
   }
   return Result;
  } }

  protected IAssociationEnd OppositeEnd {
   get {
    IAssociationEnd Result;
    Result = fOppositeEnd;
    return Result;
   }
  }


  public LinkFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
   fAssocEnd = assocEnd;
   fReferredClass = assocEnd.Class_;
   // AssociationEnd returns fAssocEnd, which is set two lines above, so this assignment must come
   // after it.
   fOppositeEnd = AssociationEnd.OppositeEnd;
  }


  [Browsable( false )]
  public IAssociationEnd AssociationEnd {
   get {
    IAssociationEnd Result;
    Result = fAssocEnd;
    return Result;
   }
  }

 }
}
