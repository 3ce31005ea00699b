namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Tomato seeds, to plant or to eat.</summary>
    [Serialized]
    public class TomatoSeedItem : FoodItem
    {
        public override float ShelfLifeDays => 30;
    }
}
