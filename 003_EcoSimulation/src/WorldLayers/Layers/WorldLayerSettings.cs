namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.ComponentModel;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;
    using Range = Eco.Shared.Math.Range;

    /// <summary>How a world layer is made: its name, value range, resolution, look, and the layer class it creates.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WorldLayerSettings
    {
        Range? renderRange;
        string subcategory;

        public string Name { get; set; }
        public string MinimapName { get; set; }
        public string Unit { get; set; }
        public WorldLayerValueType ValueType { get; set; } = WorldLayerValueType.Amount;
        public WorldLayerCategory Category { get; set; } = WorldLayerCategory.World;
        public virtual string Subcategory { get => this.subcategory; set => this.subcategory = value; }

        /// <summary>The values a cell may hold.</summary>
        public Range Range { get; set; } = new Range(0, 1);

        /// <summary>The values the layer picture spans from <see cref="MinColor"/> to <see cref="MaxColor"/>; <see cref="Range"/> unless set.</summary>
        public Range RenderRange { get => this.renderRange ?? this.Range; set => this.renderRange = value; }

        /// <summary>The width and depth, in blocks, of one layer cell.</summary>
        public int VoxelsPerEntry { get; set; } = 1;

        public Color MinColor { get; set; } = Color.White;
        public Color MaxColor { get; set; } = Color.Black;

        /// <summary>The <see cref="WorldLayer"/> class that these settings create.</summary>
        public virtual Type LayerType => typeof(WorldLayer);

        /// <summary>A cell's value as shown to people; <paramref name="relative"/> values are differences.</summary>
        public virtual float GetDisplayValue(float value, bool relative = false) => value;

        /// <summary>The subcategory of an animal's layer: land or ocean, then the kind of layer.</summary>
        public static string GenerateAnimalSubcategory(bool isTerrestrial, string kind) => (isTerrestrial ? Localizer.DoStr("Land Animal") : Localizer.DoStr("Ocean Animal")) + " " + kind;

        public override string ToString() => this.Name ?? this.GetType().Name;
    }
}
