/*
 * Lets tests block until a client's observer is monitoring a given world object, with a time
 * limit. WaitWorldObjectAsync returns false at once for a null client, and otherwise runs the
 * blocking wait on the thread pool. The wait checks the monitored set again each time the client
 * signals an update.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Tasks;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Plugins.Networking;

namespace Eco.IntegrationTests.Managers
{
    public static class NetObjectStateManager
    {
        private static readonly ConcurrentDictionary<int, UIState> UserUIStates = new ConcurrentDictionary<int, UIState>();

        private static UIState GetUIState(User user) => UserUIStates.GetOrAdd(user.Id, x => new UIState());

        private static void SubscribeToUserActions(User user)
        {
            user.UserUI.OnOpen. Add(uiName => GetUIState(user).AddOpenedUI(uiName));
            user.UserUI.OnClose.Add(uiName => GetUIState(user).RemoveOpenedUI(uiName));
        }

        public static Task<bool> WaitWorldObjectAsync(Client client, WorldObject worldObject, TimeSpan timeout)
        {
            if (client == null) return Task.FromResult(false);

            return Task.Run(() => WaitWorldObject(client, worldObject, timeout));
        }

        public static bool WaitWorldObject(Client client, WorldObject worldObject, TimeSpan timeout)
        {
            var monitoredObjects = client.Observer.MonitoredObjects;
            // Fast path: if the object is already monitored, the method returns true even when the
            // timeout is zero, and no stopwatch is started.
            if (monitoredObjects.Contains(worldObject))
            {
                return true;
            }

            var stopwatch = Stopwatch.StartNew();

            while (!monitoredObjects.Contains(worldObject))
            {
                var elapsed = stopwatch.Elapsed;
                // A zero or negative timeout returns false on the first pass of the loop when the
                // object is not yet monitored.
                if (elapsed >= timeout)
                {
                    return false;
                }

                // Waits only for the time that is left, so the total wait stays within the
                // timeout. For example, with a 5 s timeout and 2 s elapsed, this waits at most 3
                // s. Each client update wakes the loop to check again.
                client.ClientUpdateEvent.WaitOne(timeout - elapsed);
            }

            return true;
        }
    }
}
