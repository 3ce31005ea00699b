/*
 * Configures an animal population layer: the constructor sets 20 voxels per entry, a value range
 * of 0 to 5 and the Animal category, and the subcategory is built from IsTerrestrial and a
 * localized "Population" label. Dependencies looks the habitability layer up by name in the
 * manager's settings, so that layer's settings must be registered before it is called.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.WorldLayers;
    using Eco.Simulation.WorldLayers.Layers;
    using Range = Eco.Shared.Math.Range;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Localized]
    public class AnimalLayerSettings : SpeciesLayerSettings, IDependencyLayer
    {
        public override Type LayerType => typeof(AnimalLayer);
        public override string Subcategory
        {
            // The getter always recomputes from IsTerrestrial, so a value assigned through the
            // setter is stored on the base but never returned here.
            get => GenerateAnimalSubcategory(this.IsTerrestrial, Localizer.DoStr("Population"));
            set => base.Subcategory = value;
        }

        [LocCategory("Species")]
        [LocDescription("The name of the layer that defines habitability for this species.")]
        public string HabitabilityLayer { get; set; }

        public bool IsTerrestrial { get; set; }

        public override string ToString() => "Animal " + this.Name;

        [LocCategory("Species")]
        [LocDescription("Percent per-tick that the population of neighbors flows into a location.")]
        public float SpreadRate { get; set; } = 0.015f;

        [LocCategory("Species")]
        [LocDescription("Throttle that weights the percent-change per turn.")]
        public float SpeciesChangeRate { get; set; } = 0.9f;

        public AnimalLayerSettings()
        {
            this.VoxelsPerEntry = 20;
            this.Range = new Range(0, 5);
            this.Category = WorldLayerCategory.Animal;
        }

        public IEnumerable<WorldLayerSettings> Dependencies()
        {
            // First throws if no settings entry has a Name equal to HabitabilityLayer; when
            // several match, only the first is yielded.
            yield return WorldLayerManager.Obj.Settings.First(layer => layer.Name == this.HabitabilityLayer);
        }
    }
}
