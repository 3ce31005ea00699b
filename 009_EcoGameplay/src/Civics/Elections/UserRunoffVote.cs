namespace Eco.Gameplay.Civics.Elections
{
    using System.Collections.Generic;
    using Eco.Gameplay.Players;

    /// <summary>A user's ballot: the choices in order of preference.</summary>
    public class UserRunoffVote
    {
        public User Voter { get; set; }
        public Election Election { get; set; }
        public List<ElectionChoiceID> RankedVotes { get; set; } = new List<ElectionChoiceID>();
    }
}
