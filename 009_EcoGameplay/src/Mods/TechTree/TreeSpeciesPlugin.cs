namespace Eco.Mods.TechTree
{
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Simulation.Settings;
    using Eco.Simulation.Types;

    /// <summary>Adds the tree species of this content (the birch) to the ecosystem's species when the saved ones lack them.</summary>
    [Priority(-20)]
    public class TreeSpeciesPlugin : IServerPlugin, IInitializablePlugin
    {
        public string GetStatus()   => string.Empty;
        public string GetCategory() => Localizer.DoStr("Gameplay");

        public void Initialize(TimedTask timer) => AddSpecies();

        /// <summary>Adds the missing species to <see cref="EcoDef"/>, when there is one.</summary>
        public static void AddSpecies()
        {
            var species = EcoDef.Obj?.Species;
            if (species != null && !species.Any(s => s.Name == "Birch")) species.Add(new PlantSpecies { Name = "Birch" });
        }
    }
}
