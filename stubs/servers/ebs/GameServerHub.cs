// Stand-in for the Twitch extension backend ("EBS"): the SignalR hub game servers connect to.
using System.Text.Json;
using Microsoft.AspNetCore.SignalR;

namespace Ebs
{
    /// <summary>Records each message a game server sends; the header X-Eco-ServerId names the server.</summary>
    public class GameServerHub : Hub
    {
        readonly EbsState state;

        public GameServerHub(EbsState state) { this.state = state; }

        string ServerId => this.Context.GetHttpContext()?.Request.Headers["X-Eco-ServerId"].ToString();

        void Record(string method, JsonElement payload) => this.state.Record(this.ServerId, this.Context.ConnectionId, method, payload);

        public void SubscribeToTwitchChannel(JsonElement payload) => this.Record(nameof(SubscribeToTwitchChannel), payload);
        public void UnsubscribeFromTwitchChannel(JsonElement payload) => this.Record(nameof(UnsubscribeFromTwitchChannel), payload);
        public void StartDatasetUpdateRequest(JsonElement payload) => this.Record(nameof(StartDatasetUpdateRequest), payload);
        public void PostDatasetUpdateRequestData(JsonElement payload) => this.Record(nameof(PostDatasetUpdateRequestData), payload);
        public void FinishDatasetUpdateRequest(JsonElement payload) => this.Record(nameof(FinishDatasetUpdateRequest), payload);
        public void TwitchActionCallbackAsync(JsonElement payload) => this.Record(nameof(TwitchActionCallbackAsync), payload);
        public void SetTwitchChannelSettlements(JsonElement payload) => this.Record(nameof(SetTwitchChannelSettlements), payload);
    }
}
