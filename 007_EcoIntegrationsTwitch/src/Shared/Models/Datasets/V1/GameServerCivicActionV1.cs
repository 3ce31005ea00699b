/*
 * Plain data with no logic of its own: the inherited ToJson turns all five properties into JSON,
 * keyed by property name, for the Twitch extension to show.
 */
namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    /// <summary>What an election carries out if it passes.</summary>
    public class GameServerCivicActionV1 : TwitchDataset
    {
        public int ElectionId { get; set; }
        public string ActionOnComplete { get; set; }
        public string ActionOnCompleteTableHeader { get; set; }
        public string ActionOnCompleteTable { get; set; }
        public string ActionOnCompleteFullDescription { get; set; }
    }
}
