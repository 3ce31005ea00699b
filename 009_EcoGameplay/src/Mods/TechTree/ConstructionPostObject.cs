namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>A post that marks a building site.</summary>
    [Serialized]
    public class ConstructionPostObject : WorldObject
    {
    }
}
