/*
 * Undo handler state as a byte enum whose default is busNormal. The handler contract is told about
 * a cached object or about one structural feature of it, each identified by cache and locator.
 */
using Borland.Delphi;
using Eco;
using Eco.Framework;
using Eco.ObjectRepresentation;
using Eco.Cache;
using Eco.Internal.Units;
using Eco.UmlRt;
using Eco.Services;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldUndoHandler")]
    public enum TBoldUndoState : byte {
        busNormal = 0, 
        busUndoing = 1, 
        busRedoing = 2
    }
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldUndoHandler")]
    public interface IUndohandler {
        void HandleCacheObject(ICache cache, Locator locator, bool RegardAsExisting);
        void HandleCacheMember(ICache cache, Locator locator, IStructuralFeature StructuralFeature);
    }
}
