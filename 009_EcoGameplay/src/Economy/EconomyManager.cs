namespace Eco.Gameplay.Economy
{
    using System;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Economy.Contracts;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Holds the economy settings, from Configs/Economy.eco.</summary>
    public class EconomyManager : Singleton<EconomyManager>, IServerPlugin
    {
        readonly PluginConfig<EconomyConfig> config = new PluginConfig<EconomyConfig>("Economy");

        /// <summary>The settings; the defaults while no manager was started.</summary>
        public static EconomyConfig Config => Obj?.config.Config ?? new EconomyConfig();

        /// <summary>Makes the parts of contracts.</summary>
        public static class Contracts
        {
            /// <summary>A new, empty clause of the type (a <see cref="ContractClause"/>) for <paramref name="user"/>.</summary>
            public static ContractClause CreateClause(Type type, User user)
            {
                var clause = (ContractClause)Activator.CreateInstance(type);
                clause.ContractorUser = user;
                return clause;
            }
        }

        /// <summary>The taxes the economy takes.</summary>
        public static class Tax
        {
            /// <summary>The percent taken from what contracts pay.</summary>
            public static float ContractTax { get; private set; }

            public static void SetContractTax(float percent) => ContractTax = percent;
        }

        public string GetStatus() => Config.RentEnabled ? Localizer.DoStr("Renting enabled") : Localizer.DoStr("Renting disabled");
        public string GetCategory() => Localizer.DoStr("Economy");
    }
}
