/*
 * Answers a ping action with a completed task whose response carries the request's message
 * unchanged.
 */
using System;
using System.Threading.Tasks;
using Eco.Twitch.Shared.Models.Actions;
using Eco.Twitch.Shared.Models.Actions.V1;

namespace Eco.Integrations.Twitch.Actions.Handlers
{
    [ActionHandler]
    internal static class ServerActionHandlers
    {
        [EBSAction]
        public static Task<PingActionResponseV1> PingAsync(Guid requestId, TwitchActionContext context, PingActionRequestV1 request)
        {
            // There is no error path: every request yields a response echoing the same Message.
            return Task.FromResult(new PingActionResponseV1()
            {
                Message = request.Message
            });
        }
    }
}
