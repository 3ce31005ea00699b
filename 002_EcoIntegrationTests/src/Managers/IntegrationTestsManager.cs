/*
 * Sends test-driven commands to a user's client as remote calls: interact with a world object,
 * accept a contract, or complete a contract. One lazily created instance serves all callers. Each
 * method returns the task from RPCAsync, which callers await.
 */
using Eco.Gameplay.Components;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Economy.Contracts;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Utils;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using System;
using System.Threading.Tasks;
using Eco.Shared.Localization;
using Eco.Gameplay.Items;
using Eco.Shared.Networking;
using Eco.Shared.Items;

namespace Eco.IntegrationTests.Managers
{
    public class IntegrationTestsManager : NetObjectController, INetObjectPriority
    {
        /// <summary>
        /// With Lazy&lt;T&gt;'s default thread-safe mode, the instance is built only once, on the
        /// first access to Obj, even if several threads ask at the same moment.
        /// </summary>
        private static readonly Lazy<IntegrationTestsManager> LazyObj = new Lazy<IntegrationTestsManager>(() => new IntegrationTestsManager());
        public static IntegrationTestsManager Obj => LazyObj.Value;
        public float  Priority      => 1000;
        protected override string Type          => "IntegrationTests.IntegrationTestsManager";

        public Task InteractAsync(User user, WorldObject worldObject, InteractionMethod interactionMethod, TimeSpan timeout)
            => this.RPCAsync("Interact", user.Client, worldObject.ID, interactionMethod, timeout.TotalMilliseconds);

        public Task AcceptContractAsync(User contractor, Contract contract)
            => this.RPCAsync("AcceptContract", contractor.Client, contract.Board.Parent.ObjectID, contract.Id, contract.Name);

        public Task CompleteContractAsync(User contractor, Contract contract)
            => this.RPCAsync("CompleteContract", contractor.Client, contract.Id, contract.Name);
    }
}
