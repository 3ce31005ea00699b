namespace Eco.Gameplay.Civics.Elections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;
    using Eco.Gameplay.Civics.Elections.Internal;
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>
    /// A vote of a settlement's voters (and Twitch viewers) on choices; a yes/no election carries out its actions when "Yes" wins.
    /// Users vote once (a new ballot replaces the old); the choice with the most first preferences wins, Twitch votes adding their weight.
    /// </summary>
    [LocDisplayName("Election")]
    public class Election : Proposable
    {
        public static ThreadSafeAction<Election> ElectionStartedEvent { get; } = new ThreadSafeAction<Election>();
        public static ThreadSafeAction<Election> ElectionFinishedEvent { get; } = new ThreadSafeAction<Election>();
        public static ThreadSafeAction<Election> ElectionChoicesChangedEvent { get; } = new ThreadSafeAction<Election>();
        public static ThreadSafeAction<Election> ElectionProvisionsChanged { get; } = new ThreadSafeAction<Election>();
        public static ThreadSafeAction<UserRunoffVote> UserVotedEvent { get; } = new ThreadSafeAction<UserRunoffVote>();
        public static ThreadSafeAction<TwitchVote> TwitchVotedEvent { get; } = new ThreadSafeAction<TwitchVote>();

        public ElectionProcess Process { get; set; }
        public List<ElectionChoice> Choices { get; } = new List<ElectionChoice>();
        public Dictionary<User, UserRunoffVote> UserVotes { get; } = new Dictionary<User, UserRunoffVote>();
        public Dictionary<string, TwitchVote> RawTwitchVotes { get; } = new Dictionary<string, TwitchVote>();
        public List<CivicAction> ActionsOnComplete { get; } = new List<CivicAction>();
        public bool BooleanElection { get; set; }
        public bool PollElection { get; set; }
        public bool Finished => this.State == ProposableState.Finished;
        public DateTime EndDateTime { get; set; }
        /// <summary>The winning choice, once finished.</summary>
        public ElectionChoice Winner { get; private set; }

        public static ElectionChoiceID Yes => new ElectionChoiceID(1);
        public static ElectionChoiceID No => new ElectionChoiceID(2);

        public override LocString Description() => this.ActionsOnComplete.Count > 0
            ? Localizer.Do($"{this.Name}: {string.Join("; ", this.ActionsOnComplete.Select(a => a.Description().ToString()))}")
            : Localizer.Do($"{this.Name}");

        /// <summary>Makes this a yes/no election.</summary>
        public void SetYesNoChoices()
        {
            this.BooleanElection = true;
            this.Choices.Clear();
            this.Choices.Add(new ElectionChoice { ID = Yes, Name = "Yes", Describe = "Carry the proposal out." });
            this.Choices.Add(new ElectionChoice { ID = No, Name = "No", Describe = "Reject the proposal." });
            ElectionChoicesChangedEvent.Invoke(this);
        }

        /// <summary>Records the user's ballot, choices in order of preference.</summary>
        public Result Vote(User user, params ElectionChoiceID[] rankedChoices)
        {
            if (this.Finished) return new Result(false, Localizer.Do($"{this.Name} is over."));
            if (this.Process?.Voters != null && !this.Process.Voters.UserSet.Contains(user)) return new Result(false, Localizer.Do($"{user.Name} may not vote in {this.Name}."));
            if (rankedChoices.Length == 0 || rankedChoices.Any(c => this.Choices.All(choice => !choice.ID.Equals(c)))) return new Result(false, Localizer.Do($"The ballot names no choice of {this.Name}."));
            var vote = new UserRunoffVote { Voter = user, Election = this, RankedVotes = rankedChoices.Distinct().ToList() };
            lock (this.UserVotes) this.UserVotes[user] = vote;
            UserVotedEvent.Invoke(vote);
            return new Result(true, Localizer.Do($"{user.Name} voted in {this.Name}."));
        }

        /// <summary>Records the vote of a Twitch viewer (<paramref name="invokerId"/>); a later vote of the same viewer replaces it.</summary>
        public Result TwitchVote(string invokerId, string voterName, TwitchVote vote)
        {
            if (this.Finished) return new Result(false, Localizer.Do($"{this.Name} is over."));
            if (this.Choices.All(choice => !choice.ID.Equals(vote.ChoiceID))) return new Result(false, Localizer.Do($"{this.Name} has no choice {vote.ChoiceID.Id}."));
            vote.UserName = voterName;
            vote.Election = this;
            lock (this.RawTwitchVotes) this.RawTwitchVotes[invokerId] = vote;
            TwitchVotedEvent.Invoke(vote);
            return new Result(true, Localizer.Do($"{voterName} voted {this.Choices.First(c => c.ID.Equals(vote.ChoiceID)).Name} in {this.Name}."));
        }

        /// <summary>The weight each choice has: one per user's first preference, plus the Twitch votes' weight.</summary>
        public Dictionary<ElectionChoiceID, float> Tally()
        {
            var tally = this.Choices.ToDictionary(c => c.ID, _ => 0f);
            lock (this.UserVotes) foreach (var vote in this.UserVotes.Values) tally[vote.RankedVotes[0]] += 1;
            LocString message = default;
            Dictionary<string, TwitchVote> twitchVotes;
            lock (this.RawTwitchVotes) twitchVotes = new Dictionary<string, TwitchVote>(this.RawTwitchVotes);
            foreach (var weighted in TwitchElectionUtil.GetTwitchVotes(twitchVotes, this, ref message)) tally[weighted.Key] += weighted.Value;
            return tally;
        }

        /// <summary>Ends the election; when "Yes" (or, in other elections, any choice) wins, carries out its actions.</summary>
        public void Finish()
        {
            if (this.Finished) return;
            var tally = this.Tally();
            var best = tally.OrderByDescending(t => t.Value).FirstOrDefault();
            // A tie on the top weight, or no vote at all, elects nobody.
            this.Winner = best.Value > 0 && tally.Count(t => t.Value == best.Value) == 1 ? this.Choices.First(c => c.ID.Equals(best.Key)) : null;
            this.State = ProposableState.Finished;
            if (this.Winner != null && (!this.BooleanElection || this.Winner.ID.Equals(Yes)) && !this.PollElection)
                this.ActionsOnComplete.ForEach(action => action.Perform());
            ElectionFinishedEvent.Invoke(this);
        }
    }
}
