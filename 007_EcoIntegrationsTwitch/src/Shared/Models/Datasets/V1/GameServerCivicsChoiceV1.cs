/*
 * One choice of an election, carried in the civics dataset's Choices list.
 */
namespace Eco.Twitch.Shared.Models.Datasets.V1
{
    /// <summary>A choice of an election.</summary>
    public class GameServerCivicsChoiceV1
    {
        /// <summary>
        /// The key UserVotes and the weighted Twitch vote maps count this choice under.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
