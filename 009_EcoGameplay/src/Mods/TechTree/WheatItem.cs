/*
 * Declares wheat grains as a serialized food item with its own shelf life.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Wheat grains.</summary>
    [Serialized]
    public class WheatItem : FoodItem
    {
        /// <summary>
        /// Matches rice; the wheat seeds keep 30.
        /// </summary>
        public override float ShelfLifeDays => 20;
    }
}
