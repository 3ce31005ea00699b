/*
 * Returns an existing component or, when it is null, spawns a world object and claims it for the
 * owner at the given position.
 */
using Eco.Gameplay;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Utils;
using Eco.Shared.Math;
using System.Text.RegularExpressions;

namespace Eco.IntegrationTests.Helpers;

public static class WorldObjectComponentHelper
{
    public static T OrSpawnAndClaim<T>(this T component, Vector3i position, User owner) where T : WorldObjectComponent
    {
        // A trailing "Component" in the type name becomes "Object", e.g. FooComponent gives
        // FooObject; other names pass unchanged.
        var typeName = Regex.Replace(typeof(T).Name, "Component$", "Object");
        return component.OrSpawnAndClaim<T>(typeName, position, owner);
    }

    public static T OrSpawnAndClaim<T>(this T component, string worldObjectName, Vector3i position, User owner) where T : WorldObjectComponent
    {
        if (component is not null)
        {
            return component;
        }

        return WorldObjectDebugUtil.SpawnAndClaim<T>(worldObjectName, owner, position);
    }
}
