/*
 * Two views that each average a layer over a boundary-aligned area, current or last tick.
 */
using Eco.Shared.Math;

namespace Eco.Simulation.WorldLayers.Layers
{
    public interface IWorldLayerView
    {
        float AverageOverBoundaryAlignedWorldArea(WorldArea area);
    }

    public interface IWorldLayerLastTickView
    {
        float AverageOverBoundaryAlignedWorldAreaLastTick(WorldArea area);
    }
}
