using System.ComponentModel;
using Eco.UmlRt;
using Eco.Services;
using Eco.Cache;
using Eco.Framework;

namespace Eco.Internal {
 /// <summary>
 /// Base for association ends. It keeps the end, the referred class and the opposite end as fixed
 /// at construction.
 /// </summary>
 public abstract class LinkFrontsidePolicy : MemberFrontsidePolicy {
  private IAssociationEnd fAssocEnd;
  private IClass fReferredClass;
  private IAssociationEnd fOppositeEnd;
  /// <summary>
  /// The opposite end's policy is found on the referred class's policy, by the opposite end's index
  /// among all structural features.
  /// </summary>
  protected MemberFrontsidePolicy GetOppositeEndPolicy() {
   MemberFrontsidePolicy Result;
   MemberFrontsidePolicy Result1;
   Result = Owner.Owner.GetClassPolicy(fReferredClass).GetMemberPolicy(OppositeEnd.IndexInAllStructuralFeatures);
   Result1 = Result;
   return Result1;
  }

  /// <summary>
  /// lfsAnyFromClass defers to Owner.Owner's strategy. Any value not listed falls back to eager.
  /// </summary>
  protected override FetchStrategy EffectiveFetchStrategy { get {
   FetchStrategy Result;
   LinkFetchStrategy lfs;
   FetchStrategy Result1;
   lfs = AssociationEnd.LinkFetchStrategy;
   switch (lfs) {
    case LinkFetchStrategy.lfsAnyFromClass:
    Result1 = Owner.Owner.FetchStrategy;
    break;
    case LinkFetchStrategy.lfsEager:
    Result1 = FetchStrategy.fsEager;
    break;
    case LinkFetchStrategy.lfsLazy:
    Result1 = FetchStrategy.fsLazy;
    break;
    default:
    Result1 = FetchStrategy.fsEager;
    break;
   }
   Result = Result1;
   return Result;
  } }

  protected IAssociationEnd OppositeEnd {
   get {
    IAssociationEnd Result;
    IAssociationEnd Result1;
    Result = fOppositeEnd;
    Result1 = Result;
    return Result1;
   }
  }


  public LinkFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner)
 : base(assocEnd, owner) {
   fAssocEnd = assocEnd;
   fReferredClass = assocEnd.Class_;
   fOppositeEnd = AssociationEnd.OppositeEnd;
  }


  [Browsable( false )]
  public IAssociationEnd AssociationEnd {
   get {
    IAssociationEnd Result;
    IAssociationEnd Result1;
    Result = fAssocEnd;
    Result1 = Result;
    return Result1;
   }
  }

 }
}
