namespace Eco.Gameplay.Skills
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Localization;

    /// <summary>The talents of one choice in a skill, as the user sees them.</summary>
    public abstract class TalentGroup : Item
    {
        public abstract LocString DisplayName { get; }
        public abstract LocString DisplayDescription { get; }

        public string UILinkContent() => $"<link=\"TalentGroup:{this.Type.Name}\">{this.DisplayName}</link>";
    }
}
