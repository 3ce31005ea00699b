/*
 * Two callback contracts over cache locators for link bookkeeping. One adjusts indirect references
 * when a referred locator is added or removed. The other unlinks from an old locator or links to a
 * new one, in three variants each. Every method takes the owning object as its last argument.
 */
using Borland.Delphi;
using Eco.UmlRt;
using Eco.Internal.CoreGate;
using Eco.Cache;
using Eco.Framework;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldLinks")]
    public interface IIndirectController {
        void PreChange(IDefaultCacheLocatorInternal OwningObject);
        /// <summary>
        /// Both parameters share one type, so swapping the referred locator and the owning object
        /// still compiles. Keep the referred-then-owner order here and in the other end controller.
        /// </summary>
        void AdjustIndirectAdd(IDefaultCacheLocatorInternal ReferredLocator, IDefaultCacheLocatorInternal OwningObject);
        void AdjustIndirectRemove(IDefaultCacheLocatorInternal ReferredLocator, IDefaultCacheLocatorInternal OwningObject);
    }
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldLinks")]
    public interface IOtherEndController {
        void Unlink_CurrentAndFetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject);
        void Unlink_Current(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject);
        void Unlink_fetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject);
        void LinkTo_CurrentAndFetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject);
        void LinkTo_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject);
        void LinkTo_fetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject);
    }
}
