namespace Eco.Gameplay.Auth
{
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Property;
    using Eco.Shared.Items;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>
    /// Unclaimed land is open to all. On a deed, the owner may do anything; its residents and renters may use it.
    /// </summary>
    public class AuthManager : IAuthManager
    {
        public LazyResult IsAuthorized(PlotPos plot, User user, AccessType access)
        {
            var deed = PropertyManager.GetDeed(plot);
            if (deed == null || deed.Owner == user) return LazyResult.Succeeded;
            if (access == AccessType.CanAccess && (deed.Residency.Residents.Contains(user) || deed.Renters.Contains(user))) return LazyResult.Succeeded;
            return LazyResult.Failed(() => Localizer.Do($"{deed.Name} belongs to {deed.Owner?.Name}."));
        }
    }
}
