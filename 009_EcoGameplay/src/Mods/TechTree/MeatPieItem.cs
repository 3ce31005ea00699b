namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A meat pie.</summary>
    [Serialized]
    public class MeatPieItem : FoodItem
    {
    }
}
