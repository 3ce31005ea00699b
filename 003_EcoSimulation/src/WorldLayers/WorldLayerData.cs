namespace Eco.Simulation.WorldLayers
{
    using System.Collections.Generic;

    /// <summary>The saved values of the world layers: each layer's cells row by row, by layer name, and the tick count.</summary>
    public class WorldLayerData
    {
        public const string StorageKey = "WorldLayers";

        public int Ticks { get; set; }

        public Dictionary<string, float[]> Maps { get; set; } = new Dictionary<string, float[]>();
    }
}
