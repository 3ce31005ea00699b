namespace Eco.Simulation.WorldLayers
{
    using Eco.Shared.Math;

    /// <summary>What an interaction reads for one cell: the output layer's value and each dependency's average over the cell.</summary>
    public class LayerInteractionContext
    {
        public float CurrentValue { get; }
        public float[] DependencyValues { get; }

        /// <summary>Index-aligned with the dependencies; empty unless the interaction requires its neighbourhood.</summary>
        public WorldLayerNeighborInfo[] Neighborhood { get; }

        public LayerInteractionContext(IWorldLayerInteraction interaction, WorldArea area)
        {
            var dependencies = interaction.Dependencies;
            this.CurrentValue = interaction.OutputLayer.AverageOverBoundaryAlignedWorldArea(area);
            this.DependencyValues = dependencies.Select(layer => layer.AverageOverBoundaryAlignedWorldArea(area)).ToArray();
            this.Neighborhood = interaction.RequiresNeighborhood
                ? dependencies.Select(layer => new WorldLayerNeighborInfo(area, layer, false)).ToArray()
                : new WorldLayerNeighborInfo[0];
        }
    }
}
