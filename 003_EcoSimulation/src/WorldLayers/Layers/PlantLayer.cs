/*
 * A species layer for plants that exposes its species as a PlantSpecies and renders a two-line
 * debug summary: the layer name and total, then the counts of plants added, removed, lacking room,
 * killed by invasive species and harvested by players.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Serialization;
    using Eco.Shared.Utils;
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers.Components;
    using Eco.World.Blocks;

    [Serialized]
    public class PlantLayer : SpeciesLayer
    {
        /// <summary>
        /// The cast throws if the base species is not a PlantSpecies.
        /// </summary>
        public PlantSpecies Species => (PlantSpecies)base.Species;
        public override Type SettingsType => typeof(PlantLayerSettings);

        public override string ToString(Vector2i layerPos)
        {
            // The cast to int truncates, so a total of 12.9 is shown as 12.
            return
            $"{this.Settings.Name} {((int)this.ActualResolutionAdjustedTotal).ToString()} Total" +
            $"\nAdd:{this.AddedOrganismsToWorld} Rem:{this.RemovedFromWorld} NoRoom:{this.NoRoomForPlants} Invaded:{this.InvasiveSpeciesKilled} Hunt:{this.HarvestedByPlayers}\n";
        }
    }
}
