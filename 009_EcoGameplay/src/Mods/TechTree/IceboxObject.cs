namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>A box kept cold with ice, to store food.</summary>
    [Serialized]
    public class IceboxObject : WorldObject
    {
        protected override void Initialize() => this.GetOrCreateComponent<StorageComponent>();
    }
}
