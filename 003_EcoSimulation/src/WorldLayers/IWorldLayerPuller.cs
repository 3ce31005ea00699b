/*
 * Defines the string keys that identify world layers and the interfaces for relationships that
 * produce a layer's values from a world area. A puller combines an output target, given both as a
 * key and as a layer object, with the two description members that every relationship must supply.
 * Its two operations each take an area and return a float. The descriptive side is split so that
 * text can be built with or without a particular area.
 */
using Eco.Shared.Localization;
using Eco.Shared.Localization.ConstLocs;
using Eco.Shared.Math;
using Eco.Simulation.WorldLayers.Layers;

namespace Eco.Simulation.WorldLayers
{
    [ConstLocalization(RemoveCamelCase = true)]
    public static class LayerNames
    {
        /// <summary>
        /// Every constant here has a value identical to its own identifier, so code can match a
        /// layer key by either the constant or the literal text.
        /// </summary>
        public const string SaltWater       = "SaltWater";
        public const string FreshWater      = "FreshWater";
        public const string Rainfall        = "Rainfall";
        public const string Temperature     = "Temperature";
        public const string Height          = "Height";

        public const string SaltWaterSpread = "SaltWaterSpread";
        public const string GroundPollutionSpread = "GroundPollutionSpread";
        public const string AirPollutionSpread = "AirPollutionSpread";

        public const string SoilMoisture    = "SoilMoisture";
        public const string FertileGround   = "FertileGround";
        public const string ConstructedSpace = "ConstructedSpace";
        public const string Nitrogen        = "Nitrogen";
        public const string Phosphorus      = "Phosphorus";
        public const string Potassium       = "Potassium";

        public const string DesertBiome     = "DesertBiome";
        public const string TundraBiome     = "TundraBiome";
        public const string ForestBiome     = "ForestBiome";
        public const string GrasslandBiome  = "GrasslandBiome";
        public const string WetlandBiome    = "WetlandBiome";
        public const string ColdForestBiome = "ColdForestBiome";
        public const string WarmForestBiome = "WarmForestBiome";
        public const string TaigaBiome      = "TaigaBiome";
        public const string RainforestBiome = "RainforestBiome";
        public const string IceBiome        = "IceBiome";

        public const string Oilfield        = "Oilfield";

        public const string PlayerActivity = "PlayerActivity";
        public const string PlayerTrampled = "PlayerTrampled";
        public const string Debris = "Debris";
        public const string TrampledSum = "TrampledSum";
        public const string TrampledSpread = "TrampledSpread";
        public const string ShrubSpace  = "ShrubSpace";
        public const string CanopySpace = "CanopySpace";

        /// <summary>
        /// These three keys carry the Occupied prefix over FertileGround, ShrubSpace and
        /// CanopySpace, which are declared above.
        /// </summary>
        public const string OccupiedFertileGround = "OccupiedFertileGround";
        public const string OccupiedShrubSpace = "OccupiedShrubSpace";
        public const string OccupiedCanopySpace = "OccupiedCanopySpace";

        /// <summary>
        /// The underwater pair follows the same pattern, with an Occupied form of
        /// UnderwaterFertileGround.
        /// </summary>
        public const string UnderwaterFertileGround = "UnderwaterFertileGround";
        public const string OccupiedUnderwaterFertileGround = "OccupiedUnderwaterFertileGround";

    }

    /// <summary>
    /// Because it extends IWorldLayerRelationship, any puller must also implement both description
    /// members.
    /// </summary>
    public interface IWorldLayerPuller : IWorldLayerRelationship
    {
        string OutputLayerName { get; }
        WorldLayer OutputLayer { get; }

        float Apply(WorldArea area); // applies equation to world.
        float ApplyDestructive(WorldArea area); // evaluates equation, applies result to world, and returns result of equation..
    }

    public interface IWorldLayerRelationship
    {
        /// <summary>
        /// DescribeGeneral takes no area, so its text cannot vary by location.
        /// DescribeParameterized receives the area and can reflect it.
        /// </summary>
        string DescribeGeneral { get; }
        string DescribeParameterized(WorldArea area);
    }
}
