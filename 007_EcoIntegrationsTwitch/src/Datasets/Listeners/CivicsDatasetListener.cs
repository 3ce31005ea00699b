/*
 * Collects civic state (each registered settlement, its active elections with vote tallies, and
 * the actions those elections perform when they complete) and hands it to the Twitch plugin as two
 * datasets. Initialize subscribes handlers to election, citizenship and settlement registrar
 * events, and Shutdown removes the same set. Most handlers rebuild the full snapshot through
 * SendLatestData rather than sending a change. Citizenship events instead keep the plugin's
 * user-to-settlement associations in step, and StreamerConnected does the same for a user who has
 * just connected.
 */
using Eco.Core.Systems;
using Eco.Gameplay.Civics;
using Eco.Gameplay.Civics.Elections;
using Eco.Gameplay.Civics.Elections.Internal;
using Eco.Gameplay.Civics.Misc;
using Eco.Gameplay.Players;
using Eco.Gameplay.Settlements;
using Eco.Shared.Localization;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using Eco.Twitch.Shared.Models.Datasets;
using Eco.Twitch.Shared.Models.Datasets.V1;
using System.Collections.Generic;
using System.Linq;

namespace Eco.Integrations.Twitch.Datasets.Listeners
{
    [EBSDatasetListener]
    internal class CivicsDatasetListener : IDatasetListener
    {
        /// <summary>
        /// Receives every queued dataset and holds the user-to-settlement associations that all
        /// handlers read and update.
        /// </summary>
        private readonly TwitchPlugin twitchPlugin;

        public CivicsDatasetListener(TwitchPlugin twitchPlugin)
        {
            this.twitchPlugin = twitchPlugin;
        }

        /// <summary>
        /// Takes the same full-rebuild path that the event handlers use, so an on-demand send
        /// matches an event-driven one.
        /// </summary>
        public void ForceSend() => SendLatestData();

        /// <summary>
        /// Every handler added here has a matching removal in Shutdown. The registrar's OnAdd and
        /// OnRemove callbacks share one handler, because both lead to a full resend.
        /// </summary>
        public void Initialize()
        {
            // Elections
            Election.ElectionStartedEvent.Add                   (OnElectionStarted);
            Election.ElectionFinishedEvent.Add                  (OnElectionFinished);
            Election.UserVotedEvent.Add                         (OnUserVoted);
            Election.TwitchVotedEvent.Add                       (OnTwitchVoted);
            Election.ElectionChoicesChangedEvent.Add            (OnElectionChoicesChanged);
            Election.ElectionProvisionsChanged.Add              (OnElectionProvisionsChanged);

            // Settlements
            SettlementCitizenship.CitizensChangedGlobalEvent.Add        (OnCitizenshipChanged);
            SettlementCitizenship.LeftCitizenshipEvent.Add              (OnLeftCitizenship);

            // Detect settlement removed/created
            Registrars.Get<Settlement>().Callbacks.OnAdd.Add            (OnSettlementRegistrarChange);
            Registrars.Get<Settlement>().Callbacks.OnRemove.Add         (OnSettlementRegistrarChange);
        }

        /// <summary>
        /// Mirrors Initialize one for one. A handler left subscribed would keep queueing datasets
        /// after shutdown.
        /// </summary>
        public void Shutdown()
        {
            // Elections
            Election.ElectionStartedEvent.Remove                (OnElectionStarted);
            Election.ElectionFinishedEvent.Remove               (OnElectionFinished);
            Election.UserVotedEvent.Remove                      (OnUserVoted);
            Election.TwitchVotedEvent.Remove                    (OnTwitchVoted);
            Election.ElectionChoicesChangedEvent.Remove         (OnElectionChoicesChanged);
            Election.ElectionProvisionsChanged.Remove           (OnElectionProvisionsChanged);

            // Settlements
            SettlementCitizenship.CitizensChangedGlobalEvent.Remove     (OnCitizenshipChanged);
            SettlementCitizenship.LeftCitizenshipEvent.Remove           (OnLeftCitizenship);

            Registrars.Get<Settlement>().Callbacks.OnAdd.Remove(OnSettlementRegistrarChange);
            Registrars.Get<Settlement>().Callbacks.OnRemove.Remove(OnSettlementRegistrarChange);
        }

        /* ELECTIONS */

        private void OnElectionStarted(Election election) => SendLatestData();

        /// <summary>
        /// Every election lifecycle and vote event resends the whole civics snapshot, not just the
        /// election that changed.
        /// </summary>
        private void OnElectionFinished(Election election) => SendLatestData();

        private void OnElectionChoicesChanged(Election election) => SendLatestData();

        private void OnUserVoted(UserRunoffVote vote) => SendLatestData();

        private void OnTwitchVoted(TwitchVote vote) => SendLatestData();

        private void OnElectionProvisionsChanged(Election election) => SendLatestData();

        /// <summary>
        /// Passes the whole set of departing users to the plugin to drop their associations with
        /// this settlement. No dataset is resent here.
        /// </summary>
        private void OnLeftCitizenship(HashSet<User> set, Settlement settlement)
        {
            twitchPlugin.RemoveUserSettlementAssociation(settlement, set);
        }

        /// <summary>
        /// Only associations are updated here. The settlement's population in the dataset changes
        /// on the next SendLatestData.
        /// </summary>
        private void OnCitizenshipChanged(Settlement settlement)
        {
            // Sync settlement citizenship.
            SyncSettlementTwitchAssociations(settlement);
        }

        /// <summary>
        /// Only adds missing associations for current citizens and never removes any, since removal
        /// is handled by OnLeftCitizenship. A null citizen list leaves everything unchanged.
        /// </summary>
        private void SyncSettlementTwitchAssociations(Settlement settlement)
        {
            var citizens = settlement.Citizens;
            if (citizens == null)
            {
                return;
            }

            foreach (var citizen in citizens)
            {
                if (twitchPlugin.IsUserAssociated(citizen, settlement))
                {
                    continue;
                }
                twitchPlugin.AssociateUserWithSettlement(citizen, settlement);
            }
        }

        /// <summary>
        /// Both arguments are ignored. A full resend drops a removed settlement from the dataset
        /// and adds a new one.
        /// </summary>
        private void OnSettlementRegistrarChange(INetObject source, object settlement)
        {
            SendLatestData();
        }

        /// <summary>
        /// Builds one settlement entry per registered settlement with its active elections nested
        /// inside. It also builds one flat list of completion actions across all elections, tied
        /// back to them by ElectionId. The two lists are queued under their class names. As a side
        /// effect, associations are synced for every settlement.
        /// </summary>
        private void SendLatestData()
        {
            var settlements = Registrars.Get<Settlement>();
            var actionsOnComplete = new List<GameServerCivicActionV1>();
            var settlementsList = new List<GameServerSettlementV1>();
            // Shared by reference across every GetTwitchVotes call in every election. This method
            // does not read its final value.
            LocString twitchVotesMessage = default;
            foreach (var settlement in settlements)
            {
                // Creator falls back to 0 when the settlement has no creator.
                var settlementObject = new GameServerSettlementV1
                {
                    Id = settlement.Id,
                    Name = settlement.Name,
                    Creator = settlement.Creator?.Id ?? 0,
                    Population = settlement.Citizenship.AllCitizens.Count
                };

                SyncSettlementTwitchAssociations(settlement);

                var elections = CivicsUtils.AllActive<Election>(settlement, false);

                foreach (var election in elections)
                {
                    /* USER VOTES */

                    var userVotes = new Dictionary<int, int>();

                    // Counts each user vote once, under the Id of its first-ranked choice only.
                    // For example, rankings [A,B], [A] and [B,A] give {A:2, B:1}.
                    foreach (var vote in election.UserVotes.Values)
                    {
                        int key = vote.RankedVotes[0].Id;
                        // The first vote for a choice creates its entry at zero before the
                        // increment.
                        if (!userVotes.ContainsKey(key))
                        {
                            userVotes.Add(key, 0);
                        }
                        userVotes[key] += 1;
                    }

                    /* TWITCH VOTES */

                    if (election.Process == null)
                    {
                        // An election without a process is logged and skipped entirely. It is not
                        // added to the settlement and its completion actions are not collected, so
                        // the user tally built above is discarded.
                        Log.WriteWarningLineLocStr($"Failed to sync election (Id: {election.Id}) to Twitch. Election process is not defined.");
                        continue;
                    }

                    var electionChoiceIds = new HashSet<ElectionChoiceID>(election.Choices.Select(x => x.ID));
                    // Raw Twitch votes are split by the Subscriber flag so that each group is
                    // weighted and reported on its own. The raw vote keys are kept as the keys of
                    // the reported vote maps.
                    var nonSubscriberVotes = election.RawTwitchVotes.Where(v => !v.Value.Subscriber)
                       .ToDictionary(k => k.Key, k => k.Value);
                   var subscriberVotes = election.RawTwitchVotes.Where(v => v.Value.Subscriber).ToDictionary(k => k.Key, k => k.Value);
                    // Weighted results are re-keyed from the choice ID object to its integer Id,
                    // so they line up with the UserVotes keys and the choice Ids sent below.
                    var weightedVotes = TwitchElectionUtil
                        .GetTwitchVotes(nonSubscriberVotes, election, ref twitchVotesMessage)
                        .ToDictionary(k => k.Key.Id, v => v.Value);
                    var subscriberWeightedVotes = TwitchElectionUtil
                        .GetTwitchVotes(subscriberVotes, election, ref twitchVotesMessage)
                        .ToDictionary(k => k.Key.Id, v => v.Value);

                    // EligableVoters is 0 when the process has no voter set. EndDateTime is sent
                    // in UTC.
                    GameServerCivicsItemV1 gameServerElection = new()
                    {
                        Name = election.Name,
                        Description = election.Description(),
                        Id = election.Id,
                        EligableVoters = election.Process.Voters?.UserSet.Count() ?? 0,
                        Finished = election.Finished,
                        UserVotes = userVotes,
                        TwitchVotes = nonSubscriberVotes.ToDictionary(k => k.Key, k => k.Value.ChoiceID.Id),
                        SubscriberTwitchVotes = subscriberVotes.ToDictionary(k => k.Key, k => k.Value.ChoiceID.Id),
                        WeightedTwitchVotes = weightedVotes,
                        WeightedSubscriberTwitchVotes  = subscriberWeightedVotes,
                        BooleanElection = election.BooleanElection,
                        PollElection = election.PollElection,
                        Choices = election.Choices.Select(c => new GameServerCivicsChoiceV1
                        {
                            Id = c.ID.Id,
                            Name = c.Name,
                            Description = c.Describe
                        }).ToList(),
                        EndDateTime = election.EndDateTime.ToUniversalTime()
                    };

                    /* CIVIC ACTIONS ON COMPLETE */

                    foreach (var actionOnComplete in election.ActionsOnComplete)
                    {
                        // The table fields are null unless the action is an IProposableContainer,
                        // and the full description is null unless it is an IFullDescribable.
                        actionsOnComplete.Add(new GameServerCivicActionV1
                        {
                            ElectionId = election.Id,
                            ActionOnComplete = actionOnComplete?.Description().ToString(),
                            ActionOnCompleteTableHeader = (actionOnComplete as IProposableContainer)?.TableHeader,
                            ActionOnCompleteTable = (actionOnComplete as IProposableContainer)?.GetPropertyTables().ToStringTable(),
                            ActionOnCompleteFullDescription = (actionOnComplete as IFullDescribable)?.FullDescribe().ToHTML()
                        });
                    }

                    // Reached only for elections that passed the process check above.
                    settlementObject.Elections.Add(gameServerElection);
                }

                settlementsList.Add(settlementObject);
            }

            // Both lists are cast to the TwitchDataset base type that QueueDatasetForUpdate
            // accepts.
            List<TwitchDataset> serializedSettlements = settlementsList.Cast<TwitchDataset>().ToList();
            List<TwitchDataset> serializedCivicActions = actionsOnComplete.Cast<TwitchDataset>().ToList();
            // Both datasets are queued even when empty. After the last settlement is removed, the
            // plugin therefore receives an empty list rather than nothing.
            twitchPlugin.QueueDatasetForUpdate(nameof(GameServerSettlementV1), serializedSettlements);
            twitchPlugin.QueueDatasetForUpdate(nameof(GameServerCivicActionV1), serializedCivicActions);
        }

        /// <summary>
        /// Associates the connecting user with every settlement that lists them as a citizen.
        /// Unlike SyncSettlementTwitchAssociations, this does not first check for an existing
        /// association.
        /// </summary>
        public void StreamerConnected(User user)
        {
            var settlements = Registrars.Get<Settlement>().Where(s => s.Citizenship.HasCitizen(user));
            if (settlements == null)
            {
                return;
            }
            foreach (var settlement in settlements)
            {
                twitchPlugin.AssociateUserWithSettlement(user, settlement);
            }
        }
    }
}
