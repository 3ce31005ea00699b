namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>Rendered animal fat: it burns, and it goes rancid.</summary>
    [Serialized]
    public class TallowItem : FoodItem, IFuel
    {
        public float Fuel => 2000;
    }
}
