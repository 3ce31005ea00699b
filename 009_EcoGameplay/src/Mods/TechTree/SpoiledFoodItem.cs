namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Food that has gone off; good for compost only.</summary>
    [Serialized]
    public class SpoiledFoodItem : Item
    {
    }
}
