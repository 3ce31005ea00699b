namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.ComponentModel;
    using Range = Eco.Shared.Math.Range;

    /// <summary>How a world layer is made: its name, value range, and the layer class it creates.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class WorldLayerSettings
    {
        public string Name { get; set; }
        public Range Range { get; set; }

        /// <summary>The <see cref="WorldLayer"/> class that these settings create.</summary>
        public abstract Type LayerType { get; }

        public override string ToString() => this.Name ?? this.GetType().Name;
    }
}
