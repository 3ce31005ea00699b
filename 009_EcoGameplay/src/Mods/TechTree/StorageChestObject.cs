/*
 * Declares a serialized world object that adds a public storage component.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>A wooden chest that stores items.</summary>
    [Serialized]
    public class StorageChestObject : WorldObject
    {
        /// <summary>
        /// GetOrCreateComponent returns the existing storage if one is there, so calling this twice
        /// still adds only one.
        /// </summary>
        protected override void Initialize() => this.GetOrCreateComponent<PublicStorageComponent>();
    }
}
