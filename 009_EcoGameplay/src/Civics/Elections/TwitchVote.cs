namespace Eco.Gameplay.Civics.Elections
{
    /// <summary>A vote of a Twitch viewer, cast through a streamer's channel.</summary>
    public class TwitchVote
    {
        public ElectionChoiceID ChoiceID { get; set; }
        public bool Subscriber { get; set; }
        public string UserName { get; set; }
        public Election Election { get; set; }
    }
}
