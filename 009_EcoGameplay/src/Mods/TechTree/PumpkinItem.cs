/*
 * Declares the pumpkin as a serialized food item with its own shelf life.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A pumpkin.</summary>
    [Serialized]
    public class PumpkinItem : FoodItem
    {
        /// <summary>
        /// Six, the shortest here after the tomato.
        /// </summary>
        public override float ShelfLifeDays => 6;
    }
}
