// Stand-in for the Twitch extension backend ("EBS") that the game server's Twitch plugin calls:
//   hub  /api/v1/gameserver                 records every message (see GameServerHub)
//   GET  /api/v1/channel/{id}/live          "true" or "false", as set below (unknown channels: false)
// and, to drive and inspect it:
//   PUT  /admin/channels/{id}/live?live=true   sets whether a channel is live
//   GET  /admin/messages[?method=Name]      the messages received, oldest first
//   GET  /admin/datasets[/{name}]           the datasets as last put together from their chunks
//   GET  /admin/channels                    the subscribed channels
//   POST /admin/actions {"channelId","invokerId","actionName","actionData"}
//                                           sends ReceiveTwitchActionAsync to the game server that subscribed the channel
//                                           (to every connected one when none did); answers the request id
// Usage: dotnet run --project stubs/servers/ebs -- --urls http://127.0.0.1:5280
using System.Text.Json;
using Ebs;
using Microsoft.AspNetCore.SignalR;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();
builder.Services.AddSingleton<EbsState>();
var app = builder.Build();
app.MapHub<GameServerHub>("/api/v1/gameserver");

app.MapGet("/api/v1/channel/{id}/live", (string id, EbsState state) => state.LiveChannels.TryGetValue(id, out var live) && live ? "true" : "false");
app.MapPut("/admin/channels/{id}/live", (string id, bool live, EbsState state) => { state.LiveChannels[id] = live; return Results.Ok(); });
app.MapGet("/admin/messages", (string method, EbsState state) => Results.Json(state.Messages(method)));
app.MapGet("/admin/datasets", (EbsState state) => Results.Json(state.Datasets));
app.MapGet("/admin/datasets/{name}", (string name, EbsState state) => state.Datasets.TryGetValue(name, out var data) ? Results.Json(data) : Results.NotFound());
app.MapGet("/admin/channels", (EbsState state) => Results.Json(state.SubscribedChannels.Keys));
app.MapPost("/admin/actions", async (ActionRequest request, EbsState state, IHubContext<GameServerHub> hub) =>
{
    var requestId = Guid.NewGuid();
    var context = new { OriginChannelId = request.ChannelId, InvokerId = request.InvokerId };
    var clients = state.SubscribedChannels.TryGetValue(request.ChannelId ?? "", out var connection) ? hub.Clients.Client(connection) : hub.Clients.All;
    await clients.SendAsync("ReceiveTwitchActionAsync", context, requestId, request.ActionName, request.ActionData);
    return Results.Json(new { requestId });
});

app.Run();

/// <summary>An action to send to a game server, as a Twitch viewer's click would.</summary>
record ActionRequest(string ChannelId, string InvokerId, string ActionName, string ActionData);
