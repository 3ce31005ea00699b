namespace Eco.Twitch.Shared.Models.Messages
{
    /// <summary>One step of a dataset update: its start, a piece of its JSON, or its end.</summary>
    public class UpdateDatasetPayload : ISignalRPayload
    {
        public string DatasetName { get; set; }
        /// <summary>A piece of the dataset's JSON; null at start and end.</summary>
        public string DatasetData { get; set; }
    }
}
