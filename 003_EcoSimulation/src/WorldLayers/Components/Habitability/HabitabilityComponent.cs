/*
 * Abstract contract for one factor of a species' habitability: PostLoad resolves what it reads,
 * Dependencies lists those layers, GetHabitability scores a cell and Describe explains it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers.Components.Habitability;

/// <summary>
/// ExpandableObjectConverter lets property editors expand a component's settings.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public abstract class HabitabilityComponent
{
    public abstract void PostLoad();
    public abstract IEnumerable<WorldLayerSettings> Dependencies();
    public abstract float GetHabitability(SpeciesHabitabilityLayer layer, Vector2i layerPos);
    public abstract LocString Describe(SpeciesHabitabilityLayer layer, Vector2i worldPos, Vector2i layerPos);
}
