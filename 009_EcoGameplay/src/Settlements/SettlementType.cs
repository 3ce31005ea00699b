namespace Eco.Gameplay.Settlements
{
    using Eco.Shared.Localization;

    /// <summary>The size of a settlement: towns join cities, cities join countries.</summary>
    public enum SettlementType
    {
        [LocDisplayName("Town")] Town,
        [LocDisplayName("City")] City,
        [LocDisplayName("Country")] Country,
    }
}
