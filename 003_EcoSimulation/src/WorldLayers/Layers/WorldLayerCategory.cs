/*
 * Declares the category, value-type and operation enums used to classify world layers, plus an
 * interface through which a species layer reports its localized name.
 */
using Eco.Shared.Localization;

namespace Eco.Simulation.WorldLayers.Layers
{
    [Localized]
    public enum WorldLayerCategory
    {
        World,
        Moisture,
        Pollution,
        Plant,
        PlantGroup,
        Animal,
        AnimalGroup,
        Biome,
        Nutrient,
        Consumption,
        
    }

    public interface ISpeciesLayer
    {
        LocString GetSpeciesName();
    }

    public enum WorldLayerValueType
    {
        Percent,
        FillRate,
        Amount,
        FractionOrConcentration
    }

    /// <summary>
    /// Two operations are declared, Add and Mult.
    /// </summary>
    public enum WorldLayerOp
    {
        Add,
        Mult
    }
}
