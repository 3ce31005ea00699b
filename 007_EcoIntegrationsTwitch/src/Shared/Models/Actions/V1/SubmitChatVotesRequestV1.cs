namespace Eco.Twitch.Shared.Models.Actions.V1
{
    /// <summary>A Twitch viewer's vote in an election of the game.</summary>
    public class SubmitChatVotesRequestV1
    {
        public int ElectionId { get; set; }
        public int ChoiceID { get; set; }
        public bool IsSubscriber { get; set; }
        public string TwitchVoterName { get; set; }
    }
}
