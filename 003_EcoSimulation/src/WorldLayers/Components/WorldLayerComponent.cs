namespace Eco.Simulation.WorldLayers.Components
{
    using System.ComponentModel;

    /// <summary>A part of a world layer's settings that adds a behaviour to the layer.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class WorldLayerComponent
    {
    }
}
