/*
 * Runs a multi-tick behavior as a coroutine stored in the agent's memory under the behavior's
 * name. On the first call, ShouldStart decides whether the DoStages enumerator is created. On each
 * call after that, ShouldStop is checked before the enumerator advances one step, and the status
 * it yields becomes this behavior's status. Stopping or running out of steps removes the stored
 * enumerator, so the next call goes through ShouldStart again.
 */
using Eco.Core.Data.QuickLog;
using Eco.Core.Utils;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Eco.Shared.Utils;
using Eco.World;
using Eco.World.Blocks;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Numerics;
using Eco.Shared.Pathing;
using Eco.Simulation.Time;
using Eco.Simulation.RouteProbing;

namespace Eco.Simulation.Agents.AI
{
    public abstract class BehaviorComplex<T> : Behavior<T> where T : IBehaviorControlled
    {
        protected abstract IEnumerator<BTResult> DoStages(T context);

        protected abstract Result ShouldStart(T context);

        /// <summary>
        /// The default result is a failed one, which the check in Do reads as "keep going".
        /// </summary>
        protected virtual Result ShouldStop(T context) => Result.FailedNoMessage;

        public override BTStatus Do(T context)
        {
            // The memory key is the behavior name, so behaviors with the same name on one context
            // share this slot.
            context.TryGetMemory(this.Name, out IEnumerator<BTResult>? complexState);
            if (complexState == null)
            {
                var canStart = ShouldStart(context);
                if (canStart.Success)
                {
                    complexState = DoStages(context);
                    context.Memory[this.Name] = complexState;
                }
                else
                {
                    return this.Fail(context, canStart.Message.NotTranslated);
                }
            }
            var result = ShouldStop(context);
            // Result converts to bool; a successful ShouldStop ends the coroutine and reports its
            // message as a failure.
            if (result)
            {
                context.RemoveMemory(this.Name);
                return this.Fail(context, result.Message);
            }
            // An exhausted enumerator is reported as Failure, not Success.
            if (!complexState.MoveNext())
            {
                context.RemoveMemory(this.Name);
                return this.Fail(context, "steps finished");
            }
            // Coroutine yields if current state needs to execute across multiple ticks.
            // Otherwise, update handle transitions to next state.
            var current = complexState.Current;
            this.Status(current.Status, context, current.Msg);
            return current.Status;
        }
    }
}
