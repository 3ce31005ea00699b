/*
 * Drains a nutrient layer in proportion to a plant species' growth and yield layers. Apply
 * multiplies the two dependency values and the species' maximum resource content for the output
 * layer, and negates the result. After world generation the interaction contributes nothing. The
 * description methods reuse Apply per cell and average the results.
 */
namespace Eco.Simulation.WorldLayers.LayerInteractions
{
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers.Layers;
    using System.Collections.Generic;
    using System.Linq;

    public class PlantNutrientConsumption : WorldLayerInteraction<float>
    {
        readonly PlantSpecies species;
        public PlantNutrientConsumption(string nutrientLayerName, PlantSpecies species)
        {
            this.OutputLayerName = nutrientLayerName;
            this.species = species;
        }

        /// <summary>
        /// Order matters: Apply reads growth as dependencyValues[0] and yield as
        /// dependencyValues[1].
        /// </summary>
        public override string[] DependencyLayerNames => new[] { this.species.GrowthLayer, this.species.YieldLayer };
        public override string[] WorldInitDependencyLayerNames => new string[0];

        public override string OutputLayerName { get; }

        public override float Apply(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues)
        {
            // Negated so the result lowers the nutrient layer; e.g. growth 0.5, yield 0.2, max
            // content 10 gives -1.0. A zero growth or yield gives zero consumption.
            return dependencyValues[0] * dependencyValues[1] * -this.species.ResourceConstraintsByLayer.Value[this.OutputLayerName].MaxResourceContent;
        }
        
        public override float PostWorldgen(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues)
        {
            return 0; // worldLayer needs to be added to DefaultWorldLayers, but then becomes cumulative during worldgeneration, which is probably not intended.
        }

        public override string DescribeGeneral => $"Consumes {this.OutputLayerName} based on the growth of juvenile {this.species.DisplayName}.";

        protected override float DescribeSpecific(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues) =>
            this.Apply(currentValue, dependencyValues, neighborValues);

        protected override string DescribeAggregated(IEnumerable<float> intermediateDescriptions)
        {
            // LINQ Average throws InvalidOperationException if no per-cell values are supplied.
            var averageNutrientConsumed = intermediateDescriptions.Average();

            return $"An average of {averageNutrientConsumed} {this.OutputLayerName} will be consumed by juvenile {this.species.DisplayName}.";
        }
    }
}
