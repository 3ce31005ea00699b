namespace Eco.Simulation.Types
{
    using Eco.Shared;

    /// <summary>A settings-editor entry naming one of the atmosphere's gases (a world layer setting).</summary>
    public class AtmosphereType : EditableObjectInCollection<AtmosphereType, Eco.Simulation.WorldLayers.Layers.WorldLayerSettings>
    {
    }
}
