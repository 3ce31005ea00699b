/*
 * Makes each cell of one target layer a fixed share of one input layer's value over that cell. On
 * a tick, Apply ignores the current value and the neighbours. WorldLayerManager sums each
 * interaction's result into a rebuilt map that starts at zero, so an input of 0.4 with
 * ProportionEachTick 0.25 gives the target 0.1, unless another rule also writes the target.
 */
namespace Eco.Simulation.WorldLayers.LayerInteractions
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Gives the target layer a proportion of the input layer's value: <see cref="ProportionEachTick"/> on a tick, <see cref="ProportionAtInitialization"/> after world generation.</summary>
    public class ProportionalInteraction : WorldLayerInteraction<float>
    {
        public string InputLayerName { get; set; }
        public string TargetLayerName { get; set; }
        public float ProportionEachTick { get; set; }
        public float ProportionAtInitialization { get; set; }

        /// <summary>Whether the interaction also runs after world generation.</summary>
        public bool ActiveOnWorldGen { get; set; }

        public override string[] DependencyLayerNames => new[] { this.InputLayerName };
        public override string[] WorldInitDependencyLayerNames => this.ActiveOnWorldGen ? new[] { this.InputLayerName } : new string[0];
        public override string OutputLayerName => this.TargetLayerName;

        /// <summary>The input's value times the proportion of a tick.</summary>
        protected virtual float GetValue(float[] dependencyValues) => dependencyValues[0] * this.ProportionEachTick;

        public override float Apply(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues) => this.GetValue(dependencyValues);

        /// <summary>
        /// When inactive, the cell keeps its value; when active, with ProportionAtInitialization
        /// 0.5 and an input of 0.4, the cell becomes 0.2.
        /// </summary>
        public override float PostWorldgen(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues) =>
            this.ActiveOnWorldGen ? dependencyValues[0] * this.ProportionAtInitialization : currentValue;

        public override string DescribeGeneral => $"{this.TargetLayerName} takes {this.ProportionEachTick:g3} of {this.InputLayerName} each tick.";

        /// <summary>
        /// Uses the same GetValue as Apply, so an override of GetValue changes both.
        /// </summary>
        protected override float DescribeSpecific(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues) => this.GetValue(dependencyValues);

        /// <summary>
        /// DefaultIfEmpty makes the average 0 instead of throwing when no cells were described.
        /// </summary>
        protected override string DescribeAggregated(IEnumerable<float> intermediateDescriptions) =>
            $"An average of {intermediateDescriptions.DefaultIfEmpty().Average():g3} {this.TargetLayerName} comes from {this.InputLayerName}.";
    }
}
