/*
 * Declares rice as a serialized food item with its own shelf life.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A handful of rice.</summary>
    [Serialized]
    public class RiceItem : FoodItem
    {
        /// <summary>
        /// The same value as wheat, and below the seeds' 30.
        /// </summary>
        public override float ShelfLifeDays => 20;
    }
}
