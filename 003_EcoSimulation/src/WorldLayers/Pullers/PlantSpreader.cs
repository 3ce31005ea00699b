/*
 * Rebuilds every plant species' seed layer on each call. All seed layers are cleared first, and
 * then each living plant's seeds are added as density to its species' layer. The clearing pass
 * must finish before spreading begins, or seeds from earlier calls would pile up.
 */
using System.Linq;
using System.Threading.Tasks;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation.Agents;
using Eco.Simulation.Time;
using Eco.Simulation.Types;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers.Pullers;

public static class PlantSpreader
{
    public static void SpreadPlants()
    {
        // A single timestamp is read once and passed to every plant's TrySeed call.
        var time = WorldTime.Seconds;

        // Clear all seed layers
        var speciesList = EcoSim.AllSpecies.OfType<PlantSpecies>();
        Parallel.ForEach(speciesList, species =>
        {
            var layer = WorldLayerManager.Obj.GetLayer(species.SeedsLayer);
            layer.Clear();
        });

        // Spread all plant seeds
        var plantsBySpecies = EcoSim.PlantSim.All.Where(x => !x.Dead).GroupBy(x => x.Species);
        // Each parallel task handles one species group and writes to that species' seed layer.
        Parallel.ForEach(plantsBySpecies, group =>
        {
            var seedsLayer = WorldLayerManager.Obj.GetLayer(group.Key.SeedsLayer);
            foreach (var plant in group)
            {
                var seeds = plant.TrySeed(time);
                foreach (var seedPos in seeds)
                {
                    // Each seed adds 1/CellArea, so a cell holds seeds per unit area. For example,
                    // 3 seeds in a cell of area 4 give 0.75.
                    seedsLayer.Map[seedsLayer.WorldPosToLayerPos(seedPos)] += 1f / seedsLayer.CellArea;
                }
            }
        });
    }
}
