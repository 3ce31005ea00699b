namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A bowl of vegetable soup.</summary>
    [Serialized]
    public class VegetableSoupItem : FoodItem
    {
    }
}
