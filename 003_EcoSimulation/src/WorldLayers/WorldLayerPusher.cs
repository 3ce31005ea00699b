namespace Eco.Simulation.WorldLayers
{
    using System.Collections.Generic;
    using Eco.Shared.Math;

    /// <summary>
    /// A rule that acts on the world from its dependency layers' values. <typeparamref name="TIntermediateDescription"/>
    /// is the per-cell result that DescribeAggregated merges into one text.
    /// </summary>
    public abstract class WorldLayerPusher<TIntermediateDescription> : IWorldLayerPusher
    {
        WorldLayer[] dependencies;

        /// <summary>The input layers, in the order of the values passed to Apply.</summary>
        public abstract string[] DependencyLayerNames { get; }

        public WorldLayer[] Dependencies => this.dependencies ??= this.DependencyLayerNames.Select(WorldLayerManager.Obj.GetLayer).ToArray();

        public abstract void Apply(WorldArea area, float[] layerValues, WorldLayerNeighborInfo[] neighborValues, int length);

        public abstract string DescribeGeneral { get; }

        protected abstract TIntermediateDescription DescribeSpecific(WorldArea area, float[] layerValues, WorldLayerNeighborInfo[] neighborValues);

        protected abstract string DescribeAggregated(IEnumerable<TIntermediateDescription> intermediateDescriptions);

        /// <summary>Describes the area cell by cell of the first dependency.</summary>
        public string DescribeParameterized(WorldArea area) => this.DescribeAggregated(area.ChopToWorldAlignedCells(this.Dependencies[0].Settings.VoxelsPerEntry)
            .Select(cell => new PusherContext(this, cell))
            .Select(context => this.DescribeSpecific(area, context.DependencyValues, context.Neighborhood)).ToList());

        public override string ToString() => this.GetType().Name;
    }
}
