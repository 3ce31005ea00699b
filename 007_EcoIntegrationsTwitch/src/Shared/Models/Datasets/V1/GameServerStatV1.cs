namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    /// <summary>A stat's graph over the last days: times (in days) and values, index by index.</summary>
    public class GameServerStatV1 : TwitchDataset
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Category { get; set; }
        public float[] Times { get; set; }
        public float[] Values { get; set; }
        public float Interval { get; set; }
        public string Unit { get; set; }
    }
}
