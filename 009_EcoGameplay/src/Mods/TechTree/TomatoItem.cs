/*
 * Declares the tomato as a serialized food item with its own shelf life.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A tomato.</summary>
    [Serialized]
    public class TomatoItem : FoodItem
    {
        /// <summary>
        /// Three, the shortest value among these foods.
        /// </summary>
        public override float ShelfLifeDays => 3;
    }
}
