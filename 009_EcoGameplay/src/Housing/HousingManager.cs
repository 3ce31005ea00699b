namespace Eco.Gameplay.Housing
{
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Housing.Internal;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Property;
    using Eco.Shared;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Sets up the housing calculation from the settings and works a deed's value out again when its furniture changes.</summary>
    public class HousingManager : Singleton<HousingManager>, IServerPlugin
    {
        readonly PluginConfig<HousingConfig> config = new PluginConfig<HousingConfig>("Housing");

        public HousingManager()
        {
            var settings = this.config.Config;
            HousingCalculation.SetHousingTiers(settings.Tiers.ToArray());
            HousingCalculation.SetOccupancyPenalties(residents => Mathf.Clamp((residents - 1) * settings.OccupancyPenaltyPerResident, 0, settings.MaxOccupancyPenalty));
        }

        public string GetStatus() => Localizer.Do($"{this.config.Config.Tiers.Count} housing tiers");
        public string GetCategory() => Localizer.DoStr("Property");

        /// <summary>Works out the housing value of the deed at the object's place, if any, from all furniture standing in the world.</summary>
        public static void UpdateDeedAt(WorldObject obj)
        {
            if (Obj == null) return;
            var deed = PropertyManager.GetDeed(obj.Position3i.XZ);
            if (deed == null) return;
            var furniture = WorldObjectManager.All.Where(o => !o.IsDestroyed).SelectMany(o => o.Components.OfType<HousingComponent>()).ToList();
            HousingCalculation.UpdateHousingValue(deed, furniture);
        }
    }
}
