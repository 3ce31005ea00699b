namespace Eco.Twitch.Shared.Models.Datasets
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>A dataset made of a list of items.</summary>
    public class TwitchDatasetCollection
    {
        public List<TwitchDataset> Collection { get; set; } = new List<TwitchDataset>();

        public string ToJson() => JsonConvert.SerializeObject(this);
    }
}
