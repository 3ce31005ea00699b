/*
 * LINQ extensions for world-object components: filtering by owner, and picking the component whose
 * parent is nearest to a user or a point.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Shared.Networking;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Helpers;

public static class WorldObjectComponentEnumerableHelper
{
    public static IEnumerable<T> OwnedBy<T>(this IEnumerable<T> components, User owner) where T : WorldObjectComponent
    {
        return components.Where(c => c.Parent.Owners == owner);
    }

    public static T ClosestTo<T>(this IEnumerable<T> components, User toUser) where T : WorldObjectComponent
    {
        return components.ClosestTo(toUser.Position);
    }

    public static T ClosestTo<T>(this IEnumerable<T> components, System.Numerics.Vector3 toPosition) where T : WorldObjectComponent
    {
        // Sorting is stable, so equal distances keep input order; an empty sequence yields null.
        return components.OrderBy(wo => System.Numerics.Vector3.Distance(wo.Parent.RawPos(), toPosition)).FirstOrDefault(); //could be done cheaper than via ordering all, but it's just for tests
    }


}
