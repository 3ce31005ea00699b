/*
 * Tracks which named UIs each logged-in user has open and lets tests wait for one to open.
 * Initialize must run first: it hooks login so that each user's open and close events update that
 * user's UIState in a shared concurrent dictionary. UIState records the open names and sets an
 * AutoResetEvent on every change. WaitUIOpened waits on that event with the remaining time until
 * the name appears or the timeout passes.
 */
using Eco.Core.Utils;
using Eco.Gameplay.Players;
using Eco.Shared.Localization;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Eco.IntegrationTests.Managers
{
    // Use this to subscribe to user UI to be able to identify when a particular UI is opened or closed
    public static class UIStateManager
    {
        private static readonly ConcurrentDictionary<int, UIState> UserUIStates = new ConcurrentDictionary<int, UIState>();

        private static UIState GetUIState(User user) => UserUIStates.GetOrAdd(user.Id, _ => new UIState());

        private static void SubscribeToUserActions(User user)
        {
            user.UserUI.OnOpen. Add(uiName => GetUIState(user).AddOpenedUI(uiName));
            user.UserUI.OnClose.Add(uiName => GetUIState(user).RemoveOpenedUI(uiName));
        }

        public static bool IsUIOpened(User user, string guiName)
        {
            // Uses TryGetValue rather than GetUIState, so asking about a user who was never seen
            // adds no entry and simply returns false.
            return UserUIStates.TryGetValue(user.Id, out var state) && state.IsUIOpened(guiName);
        }

        public static Task<bool> WaitUIOpenedAsync(User user, string guiName, TimeSpan timeout)
        {
            return Task.Run(() => WaitUIOpened(user, guiName, timeout));
        }

        public static bool WaitUIOpened(User user, string guiName, TimeSpan timeout)
        {
            // GetOrAdd creates the entry if needed. The login handlers fetch the same entry by
            // user ID, so a wait that starts before any UI event still receives later signals.
            var userUIState = GetUIState(user);
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            while (!userUIState.IsUIOpened(guiName))
            {
                var elapsed = stopwatch.Elapsed;
                if (elapsed >= timeout)
                {
                    return false;
                }

                // An AutoResetEvent that was set before this call stays signalled. A change that
                // lands between the loop check and this wait is therefore not missed.
                userUIState.ChangedEvent.WaitOne(timeout - elapsed);
            }

            return true;
        }

        public static void Initialize()
        {
            UserManager.OnUserLoggedIn.Add(SubscribeToUserActions);
        }
    }

    class UIState : IDisposable
    {
        private readonly ConcurrentDictionary<string, bool> openedUIs = new ConcurrentDictionary<string, bool>();
        public AutoResetEvent ChangedEvent { get; } = new AutoResetEvent(false);

        public bool AddOpenedUI(string uiName)
        {
            // TryAdd fails for a name that is already open, so a repeated open changes nothing and
            // sends no signal.
            if (!openedUIs.TryAdd(uiName, true))
            {
                return false;
            }

            ChangedEvent.Set();

            return true;
        }

        public bool RemoveOpenedUI(string uiName)
        {
            // Closing a name that is not open returns false without a signal.
            if (!openedUIs.TryRemove(uiName, out _))
            {
                return false;
            }

            ChangedEvent.Set();

            return true;
        }

        /// <summary>
        /// A name counts as open only while it is present in the dictionary.
        /// </summary>
        public bool IsUIOpened(string guiName) => openedUIs.TryGetValue(guiName, out var isOpened) && isOpened;

        public void Dispose() => ChangedEvent.Dispose();
    }
}
