/*
 * Turns a chat vote request into a Twitch vote on a current civics election. The election is
 * looked up by id, the vote is cast for the invoking user, and the result's Success flag picks the
 * response. On failure the response is an error with the result's message; on success the whole
 * result is serialized to JSON.
 */
using Eco.Core.Serialization;
using System.Threading.Tasks;
using Eco.Gameplay.Civics;
using Eco.Gameplay.Civics.Elections;
using Eco.Gameplay.Settlements;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using Eco.Twitch.Shared.Models.Actions;
using Eco.Twitch.Shared.Models.Actions.V1;
using Eco.Twitch.Shared.Models.Messages;
using System;
using System.Linq;

namespace Eco.Integrations.Twitch.Actions.Handlers
{
    [ActionHandler]
    internal class ElectionsActionHandlers
    {
        [EBSAction]
        public static Task<TwitchActionResponse> SubmitChatCivicsVoteAsync(Guid requestId, TwitchActionContext context, SubmitChatVotesRequestV1 request)
        {
            // Only elections returned by CurrentElections are searched, so an id not among them
            // falls through to the not-found error.
            var election = Singleton<ElectionManager>.Obj.CurrentElections(null)
                .FirstOrDefault(x => x.Id == request.ElectionId);

            if (election == null)
                return Task.FromResult(TwitchActionResponse.Error(requestId, Localizer.DoStr("Election not found.")));

            // The voter name is passed both as an argument and inside the vote as UserName, and
            // the raw choice id is wrapped in ElectionChoiceID.
            var res = election.TwitchVote(context.InvokerId, request.TwitchVoterName, new TwitchVote()
            {
                ChoiceID = new ElectionChoiceID(request.ChoiceID),
                Subscriber = request.IsSubscriber,
                UserName = request.TwitchVoterName
            });

            if (!res.Success)
                return Task.FromResult(TwitchActionResponse.Error(requestId, res.Message));

            return Task.FromResult(new TwitchActionResponse()
            {
                RequestId = requestId,
                ResponsePayload = SerializationUtils.SerializeJson(res, false)
            });
        }
    }
}
