namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Wheat seeds, to plant or to eat.</summary>
    [Serialized]
    public class WheatSeedItem : FoodItem
    {
        public override float ShelfLifeDays => 30;
    }
}
