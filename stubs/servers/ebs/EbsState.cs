// Stand-in for the Twitch extension backend ("EBS"): what it was told, kept in memory.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;

namespace Ebs
{
    /// <summary>A hub message received from a game server.</summary>
    public record ReceivedMessage(int Index, DateTime Time, string ServerId, string Method, JsonElement Payload);

    /// <summary>Every message received, the datasets put back together from their chunks, the subscribed and the live channels.</summary>
    public class EbsState
    {
        readonly List<ReceivedMessage> messages = new();
        readonly ConcurrentDictionary<string, StringBuilder> pending = new();

        public ConcurrentDictionary<string, JsonElement> Datasets { get; } = new();
        public ConcurrentDictionary<string, string> SubscribedChannels { get; } = new();
        public ConcurrentDictionary<string, bool> LiveChannels { get; } = new();

        public IReadOnlyList<ReceivedMessage> Messages(string method)
        {
            lock (this.messages) return this.messages.Where(m => method == null || m.Method == method).ToList();
        }

        public void Record(string serverId, string connectionId, string method, JsonElement payload)
        {
            lock (this.messages) this.messages.Add(new ReceivedMessage(this.messages.Count, DateTime.UtcNow, serverId, method, payload.Clone()));
            var channel = Property(payload, "ChannelId");
            var dataset = Property(payload, "DatasetName");
            switch (method)
            {
                case "SubscribeToTwitchChannel": this.SubscribedChannels[channel] = connectionId; break;
                case "UnsubscribeFromTwitchChannel": this.SubscribedChannels.TryRemove(channel, out _); break;
                case "StartDatasetUpdateRequest": this.pending[connectionId + "/" + dataset] = new StringBuilder(); break;
                case "PostDatasetUpdateRequestData": if (this.pending.TryGetValue(connectionId + "/" + dataset, out var text)) text.Append(Property(payload, "DatasetData")); break;
                case "FinishDatasetUpdateRequest":
                    if (this.pending.TryRemove(connectionId + "/" + dataset, out var whole)) this.Datasets[dataset] = JsonDocument.Parse(whole.ToString()).RootElement.Clone();
                    break;
            }
        }

        /// <summary>The string property of the payload, whatever the case of its name; null when missing.</summary>
        static string Property(JsonElement payload, string name) =>
            payload.ValueKind == JsonValueKind.Object ? payload.EnumerateObject().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value is var value && value.ValueKind == JsonValueKind.String ? value.GetString() : null : null;
    }
}
