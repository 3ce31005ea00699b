namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Pumpkin seeds, to plant or to eat.</summary>
    [Serialized]
    public class PumpkinSeedItem : FoodItem
    {
        public override float ShelfLifeDays => 30;
    }
}
