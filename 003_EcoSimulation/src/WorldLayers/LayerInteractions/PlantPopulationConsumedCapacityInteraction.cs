/*
 * Sets a plant species' consumed-capacity layer from its population layer, scaled by consumed
 * capacity per population, both during world generation and each tick. Values are snapped down to
 * whole units per cell before being stored.
 */
namespace Eco.Simulation.WorldLayers.LayerInteractions
{
    using Eco.Simulation.Types;
    using static Eco.Shared.Mathf;


    public class PlantPopulationConsumedCapacityInteraction : ProportionalInteraction
    {
        public PlantPopulationConsumedCapacityInteraction(PlantSpecies species, PlantSpecies.CapacityConstraint capacityConstraint)
        {
            this.cellArea = species.VoxelsPerEntry * species.VoxelsPerEntry;
            this.ActiveOnWorldGen = true;
            this.InputLayerName = species.PopulationLayer;
            this.TargetLayerName = capacityConstraint.ConsumedCapacityLayerName;
            this.ProportionEachTick = capacityConstraint.ConsumedCapacityPerPop;
            this.ProportionAtInitialization = capacityConstraint.ConsumedCapacityPerPop;
        }

        /// <summary>
        /// Converts to a per-cell total, floors it with a 1e-4f argument, and divides back; e.g.
        /// cellArea 4 and base value 0.6 give 2.4, then 2, then 0.5.
        /// </summary>
        protected override float GetValue(float[] dependencyValues) =>
            FloorToInt(this.cellArea * base.GetValue(dependencyValues), 1e-4f) / this.cellArea;

        readonly float cellArea;
    }
}
