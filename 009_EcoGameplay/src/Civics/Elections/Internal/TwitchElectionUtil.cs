namespace Eco.Gameplay.Civics.Elections.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;

    public static class TwitchElectionUtil
    {
        /// <summary>The weight one Twitch viewer's vote can give at most; all of a group's votes together count as one user's vote.</summary>
        public const float GroupWeight = 1f;

        /// <summary>
        /// The Twitch votes' weight per choice: each choice gets its share of the votes, so all the votes together weigh
        /// as one user's vote. Votes for choices the election lacks are left out and told in <paramref name="message"/>.
        /// </summary>
        public static Dictionary<ElectionChoiceID, float> GetTwitchVotes(Dictionary<string, TwitchVote> votes, Election election, ref LocString message)
        {
            var choices = new HashSet<ElectionChoiceID>(election.Choices.Select(c => c.ID));
            var valid = votes.Values.Where(v => choices.Contains(v.ChoiceID)).ToList();
            if (valid.Count < votes.Count) message = Localizer.Do($"{votes.Count - valid.Count} Twitch votes name no choice of {election.Name}.");
            return valid.GroupBy(v => v.ChoiceID).ToDictionary(g => g.Key, g => GroupWeight * g.Count() / valid.Count);
        }
    }
}
