namespace Eco.Twitch.Shared.Models.Datasets
{
    using Newtonsoft.Json;

    /// <summary>Data of the game server that the Twitch extension shows; sent to the backend as JSON.</summary>
    public abstract class TwitchDataset
    {
        public string ToJson() => JsonConvert.SerializeObject(this);
    }
}
