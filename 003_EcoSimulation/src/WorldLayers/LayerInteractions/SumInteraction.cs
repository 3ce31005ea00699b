/*
 * Combines several world layers into one output layer by adding their per-cell values, and reports
 * how much each input contributed. Apply computes the sum and PostWorldgen reuses it after world
 * generation. DescribeSpecific passes the raw values so DescribeAggregated can total each layer
 * across an area.
 */
using System.Collections.Generic;
using System.Text;
using Eco.Shared.Utils;

namespace Eco.Simulation.WorldLayers.LayerInteractions
{
    public class SumInteraction : WorldLayerInteraction<float[]>
    {
        public string[] LayersToSum { get; set; }
        public string SumLayer { get; set; }
        public bool Average { get; set; }
        public bool Percent { get; set; }
        public override string[] DependencyLayerNames => LayersToSum;
        public override string OutputLayerName => SumLayer;
        public override string DescribeGeneral => $"Sums {DependencyLayerNames.CommaList()} to create {OutputLayerName}.";
        /// <summary>
        /// Returns the inputs unchanged so the aggregate can total each layer separately instead of
        /// only the combined sum.
        /// </summary>
        protected override float[] DescribeSpecific(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues) => dependencyValues;
        protected override string DescribeAggregated(IEnumerable<float[]> intermediateDescriptions)
        {
            // One running total per dependency layer, in the same order as DependencyLayerNames.
            var sums = new float[DependencyLayerNames.Length];
            foreach (var descriptions in intermediateDescriptions)
            {
                for (int i = 0; i < descriptions.Length; i++)
                {
                    sums[i] += descriptions[i];
                }
            }
            var sb = new StringBuilder();
            for (int i = 0; i < sums.Length; i++)
            {
                // With Average set, each total is divided by the layer count: with three layers, a
                // total of 6 reports 2.
                var contribution = Average ? sums[i] / sums.Length : sums[i];
                sb.AppendLine($"{DependencyLayerNames[i]} contributed {OutputLayer.ValStringHtml(contribution)} to {OutputLayer.DisplayName} in this area.");
            }
            return sb.ToString();
        }

        public override float Apply(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues)
        {
            // An empty dependency array gives 0. currentValue is ignored, so the previous output
            // is replaced each time.
            var sum = 0.0f;
            foreach (var value in dependencyValues)
            {
                sum += value;
            }

            return sum;
        }
        
        
        public override string[] WorldInitDependencyLayerNames => DependencyLayerNames;

        public override float PostWorldgen(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues)
        {
            return Apply(currentValue, dependencyValues, neighborValues);
        }
    }
}
