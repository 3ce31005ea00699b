/*
 * Provides a base for a rule that computes one output world layer's value from named input layers,
 * with a separate input list used after world generation. Layer names are resolved through
 * WorldLayerManager on first access and cached, and lazily built name-to-position maps let
 * subclasses read a given dependency out of the float array passed to Apply or PostWorldgen.
 * Descriptions are produced for each output-aligned cell and then combined by the subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers
{
    [Localized]
    public abstract class WorldLayerInteraction<TIntermediateDescription> : IWorldLayerInteraction, IWorldLayerRelationship
    {
        [LocCategory("0 Layer Relationships")]
        [LocDescription("The input layers. Cycles are allowed.")]
        public abstract string[] DependencyLayerNames { get; }

        [LocCategory("0 Layer Relationships")]
        [LocDescription("The input layers during init. NO CYCLES ALLOWED.")]
        public abstract string[] WorldInitDependencyLayerNames { get; }

        [LocCategory("0 Layer Relationships")]
        [LocDescription("The layer to modify with this interaction.")]
        public abstract string OutputLayerName { get; }

        /// <summary>
        /// The dependencyValues array is ordered like DependencyLayerNames, so subclasses read
        /// entries with ValueOf.
        /// </summary>
        public abstract float Apply(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues);

        /// <summary>
        /// Here the dependencyValues array follows the order of WorldInitDependencyLayerNames and
        /// is read with PostWorldgenValueOf.
        /// </summary>
        public abstract float PostWorldgen(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues);

        public abstract string DescribeGeneral { get; }

        protected abstract TIntermediateDescription DescribeSpecific(float currentValue, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues);

        protected abstract string DescribeAggregated(IEnumerable<TIntermediateDescription> intermediateDescriptions);

        /// <summary>
        /// The base check adds nothing to errors and always reports success.
        /// </summary>
        public virtual bool Verify(List<LocString> errors)
        {
            return true;
        }

        public virtual bool RequiresNeighborhood => false;

        /// <summary>
        /// The array is resolved once, on first read, and then cached, so later changes to
        /// DependencyLayerNames are not picked up.
        /// </summary>
        public WorldLayer[] Dependencies => dependencies ??= DependencyLayerNames.Select(WorldLayerManager.Obj.GetLayer).ToArray();
        private WorldLayer[] dependencies;

        public WorldLayer[] PostWorldgenDependencies => postWorldgenDependencies ??= WorldInitDependencyLayerNames.Select(WorldLayerManager.Obj.GetLayer).ToArray();
        private WorldLayer[] postWorldgenDependencies;

        public WorldLayer OutputLayer => outputLayer ??= WorldLayerManager.Obj.GetLayer(OutputLayerName);
        private WorldLayer outputLayer;

        private readonly Lazy<Dictionary<string, int>> nameToIndex;
        private readonly Lazy<Dictionary<string, int>> postWorldgenNameToIndex;

        public string DescribeParameterized(WorldArea area)
        {
            // We do the following to iterate over the exact strides of the OUTPUT layer. This means that our cells overlap the entries of the layers, and that a single invocation will yield the same result.
            var cells = area.ChopToWorldAlignedCells(OutputLayer.Settings.VoxelsPerEntry);
            // Each cell gets its own context, which supplies that cell's current value, dependency
            // values and neighborhood; ToList materializes all descriptions before they are
            // aggregated.
            var descriptions = cells.Select(cell => new LayerInteractionContext(this, cell))
                                    .Select(context => DescribeSpecific(context.CurrentValue, context.DependencyValues, context.Neighborhood))
                                    .ToList();
            return DescribeAggregated(descriptions);
        }

        protected WorldLayerInteraction()
        {
            // The maps are built lazily because the name arrays come from abstract properties;
            // lookup is deferred until first use. Duplicate names make ToDictionary throw at that
            // point.
            nameToIndex = new Lazy<Dictionary<string, int>>(() => DependencyLayerNames.Select((name, index) => (name, index))
                                                                                      .ToDictionary(tuple => tuple.name, tuple => tuple.index));
            postWorldgenNameToIndex = new Lazy<Dictionary<string, int>>(() => WorldInitDependencyLayerNames.Select((name, index) => (name, index))
                                                                                                           .ToDictionary(tuple => tuple.name, tuple => tuple.index));
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException. For example, with names {"A","B"},
        /// ValueOf("B", values) returns values[1].
        /// </summary>
        protected int GetDependencyIndexByLayerName(string layerName) => nameToIndex.Value[layerName];

        protected float ValueOf(string layerName, float[] dependencyValues)
        {
            return dependencyValues[nameToIndex.Value[layerName]];
        }

        protected float PostWorldgenValueOf(string layerName, float[] dependencyValues)
        {
            // This reads the same way as ValueOf, but it uses the world-init name order.
            return dependencyValues[postWorldgenNameToIndex.Value[layerName]];
        }

        public override string ToString()
        {
            // This returns the concrete subclass's name, not this base class's name.
            return GetType().Name;
        }
    }
}
