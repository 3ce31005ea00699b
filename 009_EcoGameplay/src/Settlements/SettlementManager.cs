namespace Eco.Gameplay.Settlements
{
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Systems;
    using Eco.Gameplay.Civics;
    using Eco.Gameplay.InfluenceObjects;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>Founds settlements and tells where they hold land.</summary>
    public class SettlementManager : Singleton<SettlementManager>, IServerPlugin
    {
        readonly PluginConfig<SettlementConfig> config = new PluginConfig<SettlementConfig>("Settlements");

        public SettlementManager() { SettlementConfig.Obj = this.config.Config; }

        /// <summary>The manager the server started; made on first use when none was.</summary>
        public static new SettlementManager Obj => Singleton<SettlementManager>.Obj ?? new SettlementManager();

        public string GetStatus() => Localizer.Do($"{Registrars.Get<Settlement>().Count} settlements");
        public string GetCategory() => Localizer.DoStr("Civics");

        /// <summary>A new settlement of the type, founded by <paramref name="creator"/> at the position, with a default election process.</summary>
        public Settlement Found(User creator, string name, SettlementType type, Vector3i position)
        {
            var registrar = Registrars.Get<Settlement>();
            var settlement = new Settlement(type, position) { Name = name, Creator = creator, Id = registrar.Select(s => s.Id).DefaultIfEmpty(0).Max() + 1 };
            settlement.Initialize();
            settlement.PostInit();
            registrar.Add(settlement);
            // A new settlement holds its elections by a default process: anyone may vote, for a day.
            CivicsRegistry.Activate(new ElectionProcess { Name = Localizer.Do($"{name} Elections"), Creator = creator, Settlement = settlement });
            return settlement;
        }

        /// <summary>The smallest settlement holding the world position (x, z), or null.</summary>
        public Settlement SettlementAt(Vector2i worldPos)
        {
            var plot = PlotPos.FromWorldPos(worldPos);
            foreach (var type in new[] { SettlementType.Town, SettlementType.City, SettlementType.Country })
            {
                var id = InfluenceManager.Obj.GetMap(type).IdAt(plot);
                if (id != 0) return Registrars.Get<Settlement>().FirstOrDefault(s => s.Id == id);
            }
            return null;
        }

        /// <summary>The status line of the settlement at the world position (x, z).</summary>
        public LocString GetStatusForSettlement(Vector2i worldPos)
        {
            var settlement = this.SettlementAt(worldPos);
            return settlement == null ? Localizer.DoStr("Wilderness") : Localizer.Do($"{settlement.Name} ({settlement.SettlementType.GetLocDisplayName()})");
        }
    }
}
