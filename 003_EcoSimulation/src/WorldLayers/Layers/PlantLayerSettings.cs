/*
 * Plant layer settings: LayerType points at PlantLayer, and the constructor narrows the value
 * range to 0 to 1 and sets the PlantGroup category.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.ComponentModel;
    using Eco.Shared.Math;
    using Range = Eco.Shared.Math.Range;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PlantLayerSettings : SpeciesLayerSettings
    {
        public override Type LayerType => typeof(PlantLayer);

        public PlantLayerSettings()
        {
            this.Range = new Range(0, 1);
            this.Category = WorldLayerCategory.PlantGroup;
        }
    }
}
