namespace Eco.Gameplay.Civics.Laws.ExecutiveActions
{
    using Eco.Shared.Localization;

    /// <summary>The kinds of executive action a constitutional rule can pick.</summary>
    public enum ExecutiveActionList
    {
        [LocDisplayName("Executive Action")] Any,
        [LocDisplayName("Property Change")] ChangeProperty,
        [LocDisplayName("Money Movement")] MoveMoney,
    }
}
