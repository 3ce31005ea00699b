/*
 * Holds a configurable economy setting, a rent switch for deeds and vehicles that defaults to on
 * and carries a localized description.
 */
namespace Eco.Gameplay.Economy
{
    using Eco.Shared.Localization;
    using Eco.Shared.Serialization;
    using Eco.World;

    [LocalizedAttribute(true, false, "", false)]
    public class EconomyConfig
    {
        [LocDescription("When enabled, players can rent access to deeds and vehicles.")]
        public bool RentEnabled { get; set; } = true;
    }
}
