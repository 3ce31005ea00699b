/*
 * Byte-sized three-way result for argument conformance. Zero is PerfectMatch, so an unset field
 * reads as a perfect match.
 */
using Borland.Delphi;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldOclSemantics")]
    public enum ArgumentConformanceStatus : byte {
        PerfectMatch = 0, 
        Conforms = 1, 
        DoesntConform = 2
    }
}
