namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Plants;
    using Eco.Shared.Serialization;

    /// <summary>A birch tree standing in the world.</summary>
    [Serialized]
    public class BirchBlock : InteractablePlantBlock
    {
    }
}
