/*
 * Scores habitability as the amount of one other world layer present relative to what the species'
 * organisms need. PostLoad must run first, because it looks the layer up by its Type and caches
 * it, and every other member reads that cached layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers.Components.Habitability;

public class LayerRequirementComponent : HabitabilityComponent
{
    private WorldLayer requiredLayer;
    public Type Layer { get; set; }

    public float RequiredPerOrganism { get; set; }

    public override void PostLoad()
    {
        // Takes the first settings registered for the Layer type if several share it.
        var setting = WorldLayerManager.Obj.TypeToSettings[Layer].FirstOrDefault();
        requiredLayer = WorldLayerManager.Obj.GetLayer(setting.Name);
    }

    public override IEnumerable<WorldLayerSettings> Dependencies()
    {
        yield return requiredLayer.Settings;
    }

    public override float GetHabitability(SpeciesHabitabilityLayer layer, Vector2i pos)
    {
        // Divides the available amount by what a full cell of the species layer would need. For
        // example, 10 available, 2 per organism and a range max of 50 give 10 / (2 * 50) = 0.1.
        return layer.TranslateEntryToAmount(requiredLayer, pos) / (RequiredPerOrganism * layer.SpeciesLayer.Settings.Range.Max);
    }

    public override LocString Describe(SpeciesHabitabilityLayer layer, Vector2i worldPos, Vector2i layerPos)
    {
        var result = new LocStringBuilder();
        result.AppendLineLoc($"Amount of {requiredLayer.Name} Available: {layer.Settings.ValStringTooltip(layer.TranslateEntry(requiredLayer, layerPos))}");
        result.AppendLoc($"Amount Required per Organism: {layer.Settings.ValStringTooltip(RequiredPerOrganism)}");

        return result.ToLocString();
    }
}
