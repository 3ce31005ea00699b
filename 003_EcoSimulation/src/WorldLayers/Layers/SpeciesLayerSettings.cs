/*
 * Base settings for species layers, with a default value range of 0 to 10. Derived constructors
 * run after this one, so the animal and plant settings replace the range with 0 to 5 and 0 to 1.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.ComponentModel;
    using Eco.Core.Plugins;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers.Components;
    using Eco.Simulation.WorldLayers.Components.Habitability;
    using Range = Eco.Shared.Math.Range;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SpeciesLayerSettings : WorldLayerSettings
    {
        public SpeciesLayerSettings()
        {
            this.Range = new Range(0, 10);
        }

        public override Type LayerType => typeof(SpeciesLayer);
    }
}
