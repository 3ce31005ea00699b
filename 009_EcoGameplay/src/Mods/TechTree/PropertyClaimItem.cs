namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;

    /// <summary>A claim stake: the property tool uses one up for each plot it claims.</summary>
    [Serialized]
    public class PropertyClaimItem : Item
    {
    }
}
