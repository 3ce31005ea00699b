/*
 * Extension methods that let a test drive a user: teleporting beside a world object, using or
 * interacting with it, and awaiting its UI or network presence. Component overloads forward to the
 * component's Parent object. Interaction goes through IntegrationTestsManager, and waiting goes
 * through UIStateManager and NetObjectStateManager.
 */
using System;
using System.Threading.Tasks;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.IntegrationTests.Managers;
using Eco.Shared.Items;
using Eco.Shared.Math;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Helpers;

public static class UserTestingHelper
{
    /// <summary>
    /// UseAsync and the wait methods substitute this whenever a timeout equals default, so an
    /// explicit TimeSpan.Zero also becomes ten seconds.
    /// </summary>
    private readonly static TimeSpan DefaulTimeout = TimeSpan.FromSeconds(10);

    public static async Task<bool> TeleportToAsync(this User user, WorldObjectComponent component)
    {
        return await user.TeleportToAsync(component.Parent);
    }

    public static async Task<bool> TeleportToAsync(this User user, WorldObject worldObject)
    {
        // The object's forward ray in world space gives the standing point, and the player faces
        // along the inverted direction, back toward the object. With no Player nothing moves, but
        // the wait still runs.
        var pos = worldObject.LocalToWorld(Ray.Forward);
        user.Player?.SetPositionAndRotation(pos.FirstPos, pos.Dir.Inverse().ToQuat());
        return await user.WaitWorldObjectAsync(worldObject);
    }
    
    public static Eco.Shared.Math.Vector3i ClosestSpawnPosition(this User user)
    {
        // The user's position converted to integers, one block up.
        return user.Position.XYZi() + Vector3i.Up; 
    }

    public static Task InteractAsync(this User user, WorldObjectComponent component, InteractionMethod interactionMethod, TimeSpan  timeout)
    {
        return user.InteractAsync(component.Parent, interactionMethod, timeout);
    }

    public static Task InteractAsync(this User user, WorldObject worldObject, InteractionMethod interactionMethod, TimeSpan timeout)
    {
        return IntegrationTestsManager.Obj.InteractAsync(user, worldObject, interactionMethod, timeout);
    }

    public static Task UseAsync(this User user, WorldObjectComponent component, TimeSpan timeout = default)
    {
        return user.UseAsync(component.Parent, timeout);
    }

    public static Task UseAsync(this User user, WorldObject worldObject, TimeSpan timeout = default)
    {
        if (timeout == default) {
            timeout = DefaulTimeout;
        }
        return user.InteractAsync(worldObject, InteractionMethod.Use, timeout);
    }

    public static async Task<bool> UseAndWaitUIAsync(this User user, WorldObjectComponent component, TimeSpan timeout = default)
    {
        return await user.UseAndWaitUIAsync(component.Parent, timeout);
    }

    public static async Task<bool> UseAndWaitUIAsync(this User user, WorldObject worldObject, TimeSpan timeout = default)
    {
        await user.UseAsync(worldObject, timeout);
        // Both steps get the same timeout, so the whole call can take up to twice that span.
        return await user.WaitUIAsync(worldObject, timeout);
    }

    public static async Task<bool> WaitUIAsync(this User user, WorldObjectComponent component, TimeSpan timeout = default)
    {
        return await user.WaitUIAsync(component.Parent, timeout);
    }

    public static async Task<bool> WaitUIAsync(this User user, WorldObject worldObject, TimeSpan timeout = default)
    {
        // The UI is identified by "WorldObjectUI-" plus the object id in "N" format.
        var typeId = $"WorldObjectUI-{worldObject.ObjectID:N}";
        if (timeout == default) {
            timeout = DefaulTimeout;
        }
        return await UIStateManager.WaitUIOpenedAsync(user, typeId, timeout);
    }

    public static async Task<bool> WaitWorldObjectAsync(this User user, WorldObjectComponent component, TimeSpan timeout = default)
    {
        return await user.WaitWorldObjectAsync(component.Parent, timeout);
    }

    public static async Task<bool> WaitWorldObjectAsync(this User user, WorldObject worldObject, TimeSpan timeout = default)
    {
        if (timeout == default) {
            timeout = DefaulTimeout;
        }
        // A client that is not a Plugins.Networking.Client is passed as null by the as-cast.
        return await NetObjectStateManager.WaitWorldObjectAsync(user.Client as Plugins.Networking.Client, worldObject, timeout);
    }
}
