namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A bowl of shark fillet soup.</summary>
    [Serialized]
    public class SharkFilletSoupItem : FoodItem
    {
    }
}
