namespace Eco.Gameplay.Property
{
    using System.Linq;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Properties;
    using Eco.Core.Systems;
    using Eco.Gameplay.Auth;
    using Eco.Gameplay.Players;
    using Eco.Shared.IoC;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>The deeds and the plots they hold.</summary>
    public class PropertyManager : Singleton<PropertyManager>, IServerPlugin
    {
        public PropertyManager() { ServiceHolder<IAuthManager>.Obj = new AuthManager(); }

        public string GetStatus() => Localizer.Do($"{Registrars.Get<Deed>().Count} deeds");
        public string GetCategory() => Localizer.DoStr("Property");

        /// <summary>A new deed of <paramref name="owner"/>, holding no land yet; named after the owner when no name is given.</summary>
        public static Deed CreateDeed(User owner, string name = null)
        {
            name ??= $"{owner.Name}'s Property";
            var registrar = Registrars.Get<Deed>();
            var deed = new Deed { Name = name, Owner = owner, Creator = owner, Id = registrar.Select(d => d.Id).DefaultIfEmpty(0).Max() + 1 };
            registrar.Add(deed);
            return deed;
        }

        /// <summary>Gives the plot to the deed, taking it from any other.</summary>
        public static void Claim(Deed deed, PlotPos plot)
        {
            var previous = GetDeed(plot);
            if (previous == deed) return;
            if (previous != null) { previous.Plots.Remove(plot); previous.FirePropertyChanged(nameof(Deed.Plots)); }
            deed.Plots.Add(plot);
            deed.FirePropertyChanged(nameof(Deed.Plots));
        }

        /// <summary>Makes <paramref name="owner"/> the deed's owner and gives it the plot, whoever held either.</summary>
        public static void ForceClaim(Deed deed, User owner, PlotPos plot)
        {
            deed.Owner = owner;
            Claim(deed, plot);
        }

        /// <summary>The deed holding the plot, or null.</summary>
        public static Deed GetDeed(PlotPos plot) => Registrars.Get<Deed>().FirstOrDefault(deed => deed.Plots.Contains(plot));

        /// <summary>The deed holding the world position (x, z), or null.</summary>
        public static Deed GetDeed(Vector2i worldPos) => GetDeed(worldPos.ToPlotPos());

        /// <inheritdoc cref="GetDeed(Vector2i)"/>
        public static Deed GetDeedWorldPos(Vector2i worldPos) => GetDeed(worldPos.ToPlotPos());
    }
}
