/*
 * Biome layer settings that add nothing to the base world-layer settings.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System.ComponentModel;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BiomeLayerSettings : WorldLayerSettings
    {
    }
}
