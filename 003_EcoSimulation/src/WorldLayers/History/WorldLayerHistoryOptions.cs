/*
 * Names three history settings for world layers: Off, Interval and EveryChange.
 */
namespace Eco.Simulation.WorldLayers.History;

public enum WorldLayerHistoryOptions
{
   Off,
   Interval,
   EveryChange
}
