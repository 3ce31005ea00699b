/*
 * Read-only adapter that presents a layer's previous-tick state as an IWorldLayerView, forwarding
 * area-average queries to the wrapped layer's last-tick data.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers;

    public class WorldLayerAtLastTick : IWorldLayerView
    {        
        readonly IWorldLayerLastTickView layer;

        public float AverageOverBoundaryAlignedWorldArea(Eco.Shared.Math.WorldArea area)
        { 
            return this.layer.AverageOverBoundaryAlignedWorldAreaLastTick(area);
        }

        public WorldLayerAtLastTick(IWorldLayerLastTickView layer)
        {
            this.layer = layer;
        }
    }
}
