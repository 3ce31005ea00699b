/*
 * Immutable pair of a layer name and a float value, both set once by the constructor.
 */
namespace Eco.Simulation.WorldLayers.LayerInteractions
{
    public struct ConstrainingLayer
    {
        public string LayerName { get; }
        public float Value { get; }

        public ConstrainingLayer(string layerName, float value)
        {
            LayerName = layerName;
            Value = value;
        }
    }
}
