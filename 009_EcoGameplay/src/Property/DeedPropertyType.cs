namespace Eco.Gameplay.Property
{
    using Eco.Shared.Localization;

    /// <summary>What a deed's land is for.</summary>
    public enum DeedPropertyType
    {
        [LocDisplayName("Normal")] Normal,
        [LocDisplayName("Residency")] Residency,
        [LocDisplayName("Government")] Government,
    }
}
