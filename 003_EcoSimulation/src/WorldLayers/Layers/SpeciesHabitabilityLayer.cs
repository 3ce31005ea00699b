namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using System.Linq;
    using Eco.Shared.Math;
    using Eco.Simulation.Types;

    /// <summary>How well one species can live at each cell: the least of what its habitability components allow, from 0 to 1.</summary>
    public class SpeciesHabitabilityLayer : WorldLayer
    {
        public override Type SettingsType => typeof(SpeciesHabitabilityLayerSettings);

        public SpeciesHabitabilityLayerSettings HabitabilitySettings => (SpeciesHabitabilityLayerSettings)this.Settings;

        /// <summary>The population layer of the species this layer is for.</summary>
        public SpeciesLayer SpeciesLayer { get; private set; }

        protected override void PostLoadSelf()
        {
            var species = EcoSim.AllSpecies.OfType<PlantSpecies>().FirstOrDefault(s => s.Name == this.HabitabilitySettings.Species);
            this.SpeciesLayer = WorldLayerManager.Obj.GetLayer(species?.PopulationLayer) as SpeciesLayer;
            foreach (var component in this.HabitabilitySettings.HabitabilityComponents) component.PostLoad();
        }

        protected override void TickSelf()
        {
            var components = this.HabitabilitySettings.HabitabilityComponents;
            if (this.SpeciesLayer == null || components.Count == 0) return;
            this.Map = this.Map.Transform((pos, value) => Math.Max(0, Math.Min(1, components.Min(c => c.GetHabitability(this, pos)))));
        }

        /// <summary>Another layer's average over the world columns of one of this layer's cells.</summary>
        public float TranslateEntry(WorldLayer other, Vector2i layerPos) => other.AverageOverBoundaryAlignedWorldArea(this.CellWorldArea(layerPos));

        /// <summary>Another layer's amount over one of this layer's cells: its average there times the cell's area.</summary>
        public float TranslateEntryToAmount(WorldLayer other, Vector2i layerPos) => this.TranslateEntry(other, layerPos) * this.CellWorldArea(layerPos).Area;
    }
}
