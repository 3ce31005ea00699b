/*
 * Remote calls for automated actor clients: one to log in, and others to claim a block, move and
 * get a tool. AuthorizeActor accepts a session only when its token type is "actor" and its token
 * equals the configured admin API token. It then makes the username unique with a counter suffix
 * and activates the session. The other RPCs check that the client's session is an actor session
 * and that an ActorsEnvironment exists before they act.
 */
using System;
using System.Numerics;
using System.Threading;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.IntegrationTests.Actors;
using Eco.Plugins.Networking;
using Eco.Shared.Authentication;
using Eco.Shared.IoC;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Networking;

namespace Eco.IntegrationTests.Tests;

public static class ActorsRPC
{
    private const string ActorAuthTokenType = "actor";
    /// <summary>
    /// Shared by all logins. Interlocked.Increment gives each login its own number, starting at 1.
    /// </summary>
    private static int actorIdCounter;

    [RPC]
    public static void AuthorizeActor(this Client client, LoginSession sessionInfo, string version)
    {
        EnsureActorsEnvironmentOrThrow();
        
        // Any failed check disconnects the client, and the session is not activated.
        if (sessionInfo == null || !sessionInfo.Valid || sessionInfo.auth_token_type != ActorAuthTokenType || UserManager.Config.APIAdminAuthToken != sessionInfo.auth_token)
        {
            client.Disconnect(Localizer.DoStr("Invalid session."));
            return;
        }

        var actorId = Interlocked.Increment(ref actorIdCounter);
        
        // For example, "bot" becomes "bot-1" and then "bot-2", so many actors can log in under one
        // name. The user id is set to the same string.
        sessionInfo.username = $"{sessionInfo.username}-{actorId}";
        sessionInfo.user_id = sessionInfo.username;
        client.RPC("SetUsername", sessionInfo.username );
        client.ActivateSession(sessionInfo);
    }

    [RPC]
    public static Vector3i Actor_OccupyClosestBlock(this Client client, Vector3i position, string blockType)
    {
        var actor = EnsureActorOrThrow(client);
        
        if (!actor.TryOccupyClosestBlockOfType(position, blockType, out var blockPosition))
            return new Vector3i(int.MinValue, int.MinValue, int.MinValue);
        
        return blockPosition;
    }

    [RPC]
    public static void Actor_SetPosition(this Client client, Vector3i position)
    {
        EnsureActorOrThrow(client);
        
        var player = client.Observer!;
        player.SetPosition(position);
    }

    [RPC]
    public static ToolItem? Actor_SelectOrGiveTool(this Client client, Type toolType)
    {
        var actor = EnsureActorOrThrow(client);
        
        // Returns null when the toolbar has neither a matching tool nor an empty slot.
        return actor.TrySelectOrGiveTool(client.Observer!, toolType, out var tool) ? tool : null;
    }
    
    private static ActorsEnvironment EnsureActorsEnvironmentOrThrow()
    {
        var actors = ServiceHolder<ActorsEnvironment>.Obj;
        if (actors is null) throw new InvalidOperationException("Actors framework not available");
        return actors;
    }

    private static ActorsEnvironment EnsureActorOrThrow(Client client)
    {
        // Only the token type is checked here. The token itself was compared against the admin
        // token in AuthorizeActor.
        if (client.Session.auth_token_type != ActorAuthTokenType)
            throw new InvalidOperationException("This operation only available for actors");

        return EnsureActorsEnvironmentOrThrow();
    }
}
