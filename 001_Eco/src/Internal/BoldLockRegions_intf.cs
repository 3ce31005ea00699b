/*
 * Callback signatures for lock-manager progress, given completed then queued counts, and for
 * region events, given the sender region and a raw integer code.
 */
using Borland.Delphi;
using Eco.Internal.Units;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldLockRegions")]
    public delegate void TBoldLockManagerProgressEvent(int completed, int queued);
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldLockRegions")]
    public delegate void TBoldRegionEvent(TBoldRegion Sender, int Event);
}
