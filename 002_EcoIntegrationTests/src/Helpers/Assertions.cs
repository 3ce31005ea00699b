/*
 * Test helpers: Fail shows an error to a user and then ends the test by throwing, and
 * Components<T> finds world objects that carry a given component type, filtered by owner or by
 * nearness.
 */
using System.Collections.Generic;
using Eco.Gameplay.Components;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Economy.Contracts;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Utils;
using Eco.IntegrationTests.Managers;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Plugins.Networking;
using Eco.Shared.Localization;
using Eco.IntegrationTests.Helpers;

namespace Eco.IntegrationTests.Helpers
{
    public static class Assertions
    {
        public static void Fail(LocString message, User user)
        {
            TestMessages.Error(user, message);
            // Throwing after the message is sent means the user still sees the error. The
            // LocString is cast to string for the exception text.
            throw new IntegrationTestAssertionError((string)message);
        }
    }

    public static class Components<T> where T : WorldObjectComponent
    {
        /// <summary>
        /// This is expression-bodied, so each access queries the world again, and OwnedBy and
        /// ClosestTo always work on the current objects.
        /// </summary>
        public static IEnumerable<T> All => WorldObjectUtil.AllObjsWithComponent<T>();
        public static IEnumerable<T> OwnedBy(User owner) => All.OwnedBy(owner);

        public static T ClosestTo(User user) => All.ClosestTo(user);
        public static T ClosestTo(System.Numerics.Vector3 position) => All.ClosestTo(position);
    }
}
