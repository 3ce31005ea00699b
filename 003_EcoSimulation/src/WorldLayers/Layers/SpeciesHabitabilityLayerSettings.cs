/*
 * Describes a species' habitability layer as a list of habitability components, with the
 * subcategory recomputed from IsTerrestrial and a localized "Habitability" label. Its dependencies
 * are all components' dependencies concatenated in list order.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Simulation.WorldLayers.Components.Habitability;

    public class SpeciesHabitabilityLayerSettings : WorldLayerSettings, IDependencyLayer
    {
        public override Type LayerType => typeof(SpeciesHabitabilityLayer);

        public IList<HabitabilityComponent> HabitabilityComponents { get; set; } = new List<HabitabilityComponent>();
        public bool IsTerrestrial { get; set; }
        public string Species { get; set; }

        public override string Subcategory
        {
            get => GenerateAnimalSubcategory(this.IsTerrestrial, Localizer.DoStr("Habitability"));
            set => base.Subcategory = value;
        }

        /// <summary>
        /// An empty component list yields no dependencies, and a layer needed by several components
        /// appears once per component.
        /// </summary>
        public IEnumerable<WorldLayerSettings> Dependencies() => this.HabitabilityComponents.SelectMany(comp => comp.Dependencies());
    }
}
