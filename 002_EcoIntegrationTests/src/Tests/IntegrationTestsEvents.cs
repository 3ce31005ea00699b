/*
 * Network-object controller that tells a client when integration tests start and when they finish.
 * The finish RPC carries a callback and the success flag; the plugin passes in a callback that
 * handles shutdown.
 */
using Eco.Shared;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using System;

namespace Eco.IntegrationTests.Tests
{
    public class IntegrationTestsEvents : NetObjectController, INetObjectPriority
    {
        public float Priority => 1000;

        protected override string Type => "Eco.Tests.IntegrationTestsEvents";

        public void FireIntegrationTestsStarted(INetClient client)
        {
            this.RPC("IntegrationTestsStarted", client);
        }

        public void FireIntegrationTestsFinished(INetClient client, bool successful, Action callback)
        {
            this.RPC("IntegrationTestsFinished", client, callback, successful);
        }
    }
}
