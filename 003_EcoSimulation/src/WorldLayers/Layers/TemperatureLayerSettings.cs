/*
 * Gives the temperature layer its name, labels and a Celsius range, and converts the layer's
 * stored values into Celsius for display.
 */
using Eco.Shared.Localization;
using Eco.Shared.Math;

namespace Eco.Simulation.WorldLayers.Layers
{
    public class TemperatureLayerSettings : WorldLayerSettings
    {
        public Eco.Shared.Math.Range CelsiusRange { get; protected set; } = new Eco.Shared.Math.Range(-10, 30);

        public TemperatureLayerSettings()
        {
            Name = LayerNames.Temperature;
            MinimapName = Localizer.DoStr("Temperature");
            Unit = Localizer.DoStr("Celsius");
            ValueType = WorldLayerValueType.Percent;
        }
        public override float GetDisplayValue(float value, bool relative = false)
        {
            // A relative value is a change, so it is only scaled by the range's Diff and not
            // placed within the range by Interpolate.
            return relative ? value * CelsiusRange.Diff : CelsiusRange.Interpolate(value);
        }
    }
}
