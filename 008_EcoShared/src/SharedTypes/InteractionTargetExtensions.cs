/*
 * Extension test that reports whether interaction target flags contain either surface flag: rug or
 * tabletop.
 */
using Eco.Shared.Serialization;

namespace Eco.Shared.SharedTypes
{
    public static class InteractionTargetExtensions
    {
        public static bool IsSurface(this InteractionTargetFlags flags) => flags.HasFlag(InteractionTargetFlags.SurfaceRug) || flags.HasFlag(InteractionTargetFlags.SurfaceTabletop);
    }
}
