namespace Eco.Simulation.WorldLayers
{
    using System.Collections.Generic;
    using Eco.Shared.Math;

    /// <summary>
    /// A rule that reads the world to give one output layer's cells their values. <typeparamref name="TIntermediateDescription"/>
    /// is the per-cell result that DescribeAggregated merges into one text.
    /// </summary>
    public abstract class WorldLayerPuller<TIntermediateDescription> : IWorldLayerPuller
    {
        WorldLayer outputLayer;

        public abstract string OutputLayerName { get; }

        public WorldLayer OutputLayer => this.outputLayer ??= WorldLayerManager.Obj.GetLayer(this.OutputLayerName);

        public abstract float Apply(WorldArea area);

        public abstract float ApplyDestructive(WorldArea area);

        public abstract string DescribeGeneral { get; }

        protected abstract TIntermediateDescription DescribeSpecific(WorldArea area);

        protected abstract string DescribeAggregated(IEnumerable<TIntermediateDescription> intermediateDescriptions);

        /// <summary>Describes the area cell by cell of the output layer.</summary>
        public string DescribeParameterized(WorldArea area) => this.DescribeAggregated(area.ChopToWorldAlignedCells(this.OutputLayer.Settings.VoxelsPerEntry).Select(this.DescribeSpecific).ToList());

        public override string ToString() => this.GetType().Name;
    }
}
