namespace Eco.Gameplay.Property
{
    using System.Linq;
    using Eco.Core.Systems;
    using Eco.Gameplay.Players;

    public static partial class ResidencyExtensions
    {
        /// <summary>The deed the user lives on, or null.</summary>
        public static Deed GetResidencyHouse(this User user) => Registrars.Get<Deed>().FirstOrDefault(deed => deed.Residency.Residents.Contains(user));
    }
}
