namespace Eco.Simulation.WorldLayers.Layers
{
    using System;

    /// <summary>The population of one animal species over the world.</summary>
    public class AnimalLayer : SpeciesLayer
    {
        public override Type SettingsType => typeof(AnimalLayerSettings);
    }
}
