namespace Eco.Simulation.WorldLayers
{
    using Eco.Shared.Math;

    /// <summary>A rule that acts on the world (plants, blocks) from the values of its dependency layers.</summary>
    public interface IWorldLayerPusher : IWorldLayerRelationship
    {
        /// <summary>The layers read, in the order of the values passed to <see cref="Apply"/>.</summary>
        WorldLayer[] Dependencies { get; }

        /// <summary>Acts on one area, given each dependency's average over it.</summary>
        void Apply(WorldArea area, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues, int length);
    }
}
