/*
 * Formats a layer value as text, in either an HTML or a tooltip variant. A layer with no unit
 * whose values are fractions or concentrations is shown as a percent. Any other value goes through
 * the layer's display conversion, and the unit is appended when one is set.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using static Eco.Shared.Utils.StringExtensions;
    using Eco.Shared.Utils;

    public static class WorldLayerSettingsExtensions
    {
        static string ValString(this WorldLayerSettings settings, float val, bool relative, bool html)
        {
            var hasUnit = settings.Unit.IsSet();
            // The percent branch returns early, so relative is ignored and no display conversion
            // applies.
            if (!hasUnit && settings.ValueType == WorldLayerValueType.FractionOrConcentration) { return html ? TextHTML.Percent(val) : Text.Percent(val); } // Interpret as percent

            var dispValue = settings.GetDisplayValue(val, relative);
            var valStr = html ? TextHTML.Num(dispValue) : Text.Num(dispValue);
            // The unit is separated from the number by a single space.
            return hasUnit ? $"{valStr} {settings.Unit}" : valStr;
        }

        public static string ValStringHtml(this WorldLayerSettings settings, float val, bool relative = false) => settings.ValString(val, relative, true);
        public static string ValStringTooltip(this WorldLayerSettings settings, float val, bool relative = false) => settings.ValString(val, relative, false);
    }
}
