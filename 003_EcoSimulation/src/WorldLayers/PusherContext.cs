/*
 * Takes a snapshot, for one world area, of every dependency layer of a pusher. For each layer it
 * stores the layer's average over the area and its neighbour info, in two parallel arrays indexed
 * the same way as pusher.Dependencies.
 */
namespace Eco.Simulation.WorldLayers
{
    using Shared.Math;
    using Layers;
    using World;
    using World.Blocks;
    using Core.Utils;
    public struct PusherContext
    {
        public float[] DependencyValues     { get; }
        public WorldLayerNeighborInfo[] Neighborhood { get; }

        public PusherContext(IWorldLayerPusher pusher, WorldArea area)
        {
            // Both arrays are sized from the dependency count, so a pusher with no dependencies
            // gets empty arrays.
            this.DependencyValues       = new float[pusher.Dependencies.Length];
            this.Neighborhood           = new WorldLayerNeighborInfo[pusher.Dependencies.Length];

            for (int i = 0; i < pusher.Dependencies.Length; i++)
            {
                this.DependencyValues[i] = pusher.Dependencies[i].AverageOverBoundaryAlignedWorldArea(area);
                this.Neighborhood    [i] = new WorldLayerNeighborInfo(area, pusher.Dependencies[i], false);
            }
        }
    }
}
