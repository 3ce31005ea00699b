namespace Eco.Simulation.WorldLayers
{
    /// <summary>A rule by which world layers act on each other each tick: it gives one output layer's cell a value from the cell's dependency values.</summary>
    public interface IWorldLayerInteraction : IWorldLayerRelationship
    {
        string OutputLayerName { get; }
        WorldLayer OutputLayer { get; }

        /// <summary>The input layers, in the order of the values passed to <see cref="Apply"/>.</summary>
        string[] DependencyLayerNames { get; }
        WorldLayer[] Dependencies { get; }

        /// <summary>Whether <see cref="Apply"/> reads the values around the cell.</summary>
        bool RequiresNeighborhood { get; }

        /// <summary>The cell's share of the output layer's value this tick.</summary>
        float Apply(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues);
    }
}
