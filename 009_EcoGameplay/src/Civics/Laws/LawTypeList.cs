namespace Eco.Gameplay.Civics.Laws
{
    using Eco.Shared.Localization;

    /// <summary>The kinds of law a constitutional rule can pick.</summary>
    public enum LawTypeList
    {
        [LocDisplayName("All Laws")] AllLaws,
        [LocDisplayName("Money Transfer Laws")] MoneyTransferLaws,
        [LocDisplayName("Prevention Laws")] PreventionLaws,
        [LocDisplayName("Property Laws")] PropertyLaws,
        [LocDisplayName("Ignore Authorization Laws")] IgnoreAuthLaws,
    }
}
