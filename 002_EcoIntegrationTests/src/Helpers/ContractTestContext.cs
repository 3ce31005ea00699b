/*
 * Holds the world objects a contract test works with: chests, stockpiles, construction posts, a
 * dead tree and one distant construction post. These are plain settable properties with no logic
 * of their own.
 */
using System.Collections.Generic;
using Eco.Gameplay.Components;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Utils;
using Eco.Simulation.Agents;
using Eco.Shared.Math;
using Eco.Core.Utils;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Economy.Contracts;
using Eco.Gameplay.Items;
using Eco.Gameplay.Property;
using Eco.Gameplay.Systems.Tooltip;
using Eco.IntegrationTests.Managers;
using Eco.Shared.Utils;
using Eco.Plugins.Networking;
using Eco.Shared.Localization;

namespace Eco.IntegrationTests.Helpers
{
    public class ContractTestContext
    {
        /// <summary>
        /// Every property starts null, so whoever builds the context must fill each one a test
        /// reads.
        /// </summary>
        public List<PublicStorageComponent> Chests             { get; set; }
        public List<PublicStorageComponent> Stockpiles         { get; set; }
        public List<WorldObject>            ConstructionPosts  { get; set; }
        public Plant                        DeadTree           { get; set; }
        public WorldObject                  DistantConstructionPost { get; set; }
    }
}
