namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>The first crafting table: makes the property tool and claim stakes.</summary>
    [Serialized]
    public class WorkbenchObject : WorldObject
    {
        protected override void Initialize()
        {
            var crafting = this.GetOrCreateComponent<CraftingComponent>();
            crafting.Recipes.AddRange(new[] { typeof(PropertyToolItem), typeof(PropertyClaimItem) });
        }
    }
}
